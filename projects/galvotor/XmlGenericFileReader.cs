/*
 * Reads XML or JSON data described by a generic command and, for most connection modes, first
 * obtains that data through a mode-specific download handler. The constructor parses the
 * connection string and command text and copies the source file and save-copy flags into the file
 * definition. It then initializes the base reader, picks a handler and file type from the
 * connection mode, and lets the handler configure itself against this reader. Through
 * IDefinitionSource, handlers read and modify the command text, connection object and file
 * definition. Download members defer to the handler while the manager is enabled.
 */
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Interfaces;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataReaders.Xml.Generic;
using static galvotor.Library.DataProviders.Xml.Generic.XmlGenericConnectionObject;
using static galvotor.Library.DataReaders.Xml.Generic.XmlFileDefinition;

internal sealed class XmlGenericFileReader : XmlDocumentDataReader, IDefinitionSource
{

    /// <summary>
    /// Parsed once from the provider's connection string; holds the mode and the per-service
    /// credentials, URLs and page size that handlers read.
    /// </summary>
    private XmlGenericConnectionObject m_PConnectionObject;
    /// <summary>
    /// Shared and mutable: handlers read SourceFile and change FileType or SearchPathList through
    /// GetFileDefinition.
    /// </summary>
    private XmlFileDefinition m_PXmlFileDefinition;
    private string m_CommandText = string.Empty;
    private XmlGenericDataProvider HProvider;
    private IXmlGenericCommandParser m_PXmlCommandParser;
    /// <summary>
    /// Holds the chosen handler and whether downloading is enabled; only the mode switch below
    /// enables it.
    /// </summary>
    private HandlerHolder m_DownloadManager;

    public XmlGenericFileReader(XmlGenericDataProvider provider, string commandText)
    {
        HProvider = provider;

        m_CommandText = commandText;

        XmlGenericConnectionStringBuilder cnstrb = new XmlGenericConnectionStringBuilder();
        cnstrb.ConnectionString = provider.ConnectionString;

        m_PConnectionObject = cnstrb.GetConnectionObject();

        m_DownloadManager = new HandlerHolder();

        m_PXmlCommandParser = new XmlGenericCommandParserBase();

        XmlGenericCommand m_Command = XmlGenericHelper.GetXmlGenericCommandFromCommandText(m_CommandText);

        m_PXmlFileDefinition = m_Command.XmlFileDefinition;
        // The source file comes from the connection's File setting, replacing what the command's
        // definition carried; downloaders build names from this path or write downloaded content
        // to it.
        m_PXmlFileDefinition.SourceFile = m_PConnectionObject.File;


        // Null flags in the connection object default to false.
        m_PXmlFileDefinition.EnableSaveCopyDownloadFiles = m_PConnectionObject.EnableSaveCopyDownloadFiles ?? false;
        m_PXmlFileDefinition.EnableSaveCopyOfBase64BlobDataAsPdf = m_PConnectionObject.EnableSaveCopyOfBase64BlobDataAsPdf ?? false;

        InitXmlDocumentDataReader(m_PXmlFileDefinition);



        // Each listed service mode enables the manager, installs a new handler and sets the type
        // of the downloaded content: XML for the two XML modes, JSON for all the others.
        switch (m_PConnectionObject.Mode)
        {
            case XmlGenericMode.NetSuite_SavedSearch:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new NetSuiteDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.XML;
                break;
            case XmlGenericMode.EtzTimesheetz:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new EtzTimesheetzDownloadHandler());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.Simplicate:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new SimplicateDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.EasyBill:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new EasyBillDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.Logic4:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new Logic4Downloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.Unit4Erp:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new Unit4ErpDownloadJob());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.SnelStart:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new SnelStartDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.Xero_OAuth2:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new XeroDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.GastonSoftware:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new GastonSoftwareDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.XML;
                break;
            case XmlGenericMode.Octopus:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new OctopusDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;

            case XmlGenericMode.ExactFinancialsRest:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new ExactFinancialsRestDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.Economic:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new EconomicDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.Inventive:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new InventiveDownloadJob());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.AdfinityOnline:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new AdfinityOnlineDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.AbasErp:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new AbasErpDownloadJob());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            case XmlGenericMode.VismaEAccounting:
                m_DownloadManager.SetEnabled(true);
                m_DownloadManager.SetHandler(new VismaEAccountingDownloader());
                m_PXmlFileDefinition.FileType = XmlFileTypeEnum.JSON;
                break;
            // These modes and any unlisted one neither enable the manager nor install a handler
            // here.
            case XmlGenericMode.File:
            case XmlGenericMode.VismaEAccountingJWT:
            case XmlGenericMode.AcumaticaERP:
            default:
                break;
        }

        // Configure runs after the file type and source file are set, so the handler sees the
        // finished definition through this reader; the null check skips modes without a handler.
        if (m_DownloadManager.GetEnabled() && m_DownloadManager.GetHandler() != null)
        {
            m_DownloadManager.GetHandler().Configure(this);
        }

        // MaxRows comes from the same parsed command whose file definition was used above.
        MaxRows = m_Command.MaxRows;
    }

    string IDefinitionSource.GetCommandText() => m_CommandText;

    XmlGenericConnectionObject IDefinitionSource.GetConnectionObject() => m_PConnectionObject;

    XmlFileDefinition IDefinitionSource.GetFileDefinition() => m_PXmlFileDefinition;

    public override bool NeedsDownloading
    {
        get
        {

            // Returns the manager's enabled flag, falling back to the base value only when the
            // manager is null.
            return m_DownloadManager?.GetEnabled() ?? base.NeedsDownloading;
        }
    }

    public override bool DownloadFile()
    {
        // An enabled manager hands the whole download to its handler, with this reader as the
        // definition source; the handler's result says whether content was obtained.
        if (m_DownloadManager.GetEnabled())
        {
            return m_DownloadManager.GetHandler().Download(this);
        }
        return base.DownloadFile();
    }

    public override string DownloadFileBackupFileName()
    {
        if (m_DownloadManager.GetEnabled())
        {
            // The handler supplies the backup name through GetFileName, such as the per-page names
            // the downloaders build.
            return m_DownloadManager.GetHandler().GetFileName();
        }
        return base.DownloadFileBackupFileName();
    }
}
