/*
 * Each Download call reads the command's Xero definition, checks the operation, builds a
 * XeroConfig from the connection and asks the pager for a new enumerator, then reads only its
 * first part and passes it to RestHelper to write into the file definition. The pager instance,
 * the base-class results and fileName fields, and the OnFinished callback are shared across calls,
 * so page numbering and throttling carry over from one call to the next.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Xero;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero;
using galvotor.Library.DataReaders.Xml.Generic;

/// <summary>
/// Fetches Xero data one page per Download call through the tracking helper.
/// </summary>
internal sealed class XeroDownloader : XmlDownloaderBase
{
    /// <summary>
    /// Kept for the life of the instance, so its page counter and throttle persist between Download
    /// calls.
    /// </summary>
    private XeroPager downloader = new XeroPager();

    public XeroDownloader() : base() { }


    public override Type GetDefinitionType() => typeof(XeroDownloadDefinition);

    public override bool Download(IDefinitionSource reader)
    {
        return DownloadFile(reader);
    }

    private bool DownloadFile(IDefinitionSource reader)
    {
        bool Downloaded = false;

        // The file number comes from the helper's page counter.
        fileSequence = downloader.pageCounter;

        fileName = reader.GetFileDefinition().SourceFile + ".xml";

        XmlGenericCommand command = XmlHelper.DeserializeFromString<XmlGenericCommand>(reader.GetCommandText());

        XeroDownloadDefinition d = XmlHelper.DeserializeFromString<XeroDownloadDefinition>(command.DownloadDefinition);


        // Runs before the config is built, so an empty Operation throws before any request is
        // made.
        ManageOperations(reader, d);


        // The scope is fixed here and is not read from the connection.
        XeroConfig config = new XeroConfig()
        {
            AuthUrl = reader.GetConnectionObject().Xero_AuthUrl,
            OffSiteKeyId = reader.GetConnectionObject().Xero_OffSiteKeyId,
            ClientId = reader.GetConnectionObject().Xero_ClientId,
            ClientSecret = reader.GetConnectionObject().Xero_ClientSecret,
            RedirectUrl = reader.GetConnectionObject().Xero_RedirectUrl,
            AccessTokenUrl = reader.GetConnectionObject().Xero_AccessTokenUrl,
            Resource = reader.GetConnectionObject().Xero_Resource,
            TenantUrl = reader.GetConnectionObject().Xero_TenantUrl,
            Filter = d.Filters,
            Scope = "offline_access%20openid%20profile%20email%20accounting.transactions%20accounting.contacts%20accounting.settings%20files%20projects"
        };

        // The request address joins the connection's Resource with the definition's Operation.
        config.ResourceUrl = RestHelper.GetUriFromAddressOperation(config.Resource, d.Operation);

        // For example, Operation "Invoices" on page 2 gives "Invoices-2" followed by the
        // definition's file extension.
        fileName = d.Operation + "-" + fileSequence.ToString() + d.GetFileExtension();
        ReportAction(downloader?.throttle?.GetTitle() + fileName);

        // TenantId and UsePaging from the definition are passed to the helper for each request.
        results = downloader.StartDownload(
            config, d.Operation, d.DownloadType, OnFinished, d.TenantId, d.UsePaging, reader).GetEnumerator();
        ReportAction(downloader?.throttle?.GetTitle() + fileName);
        WaitBetweenRequests(downloader?.throttle?.GetTitle() + fileName);
        // False here means the helper produced no part, and the method returns false without
        // processing anything.
        Downloaded = results.MoveNext();//Get first part!
        WaitForRateGate(downloader?.throttle?.GetTitle() + fileName);

        if (Downloaded)
        {

            // The outcome of writing the content becomes the result, so a failed write also
            // reports no file.
            Downloaded = RestHelper.ProcessResultContentForXmlFile(reader.GetFileDefinition(), results.Current);
        }

        return Downloaded;
    }

    private static void ManageOperations(IDefinitionSource reader, XeroDownloadDefinition d)
    {
        if (string.IsNullOrWhiteSpace(d.Operation))
        {
            throw new Exception(StringResources.GetString(-373316060));
        }

        // Post downloads are read as JSON.
        if (d.DownloadType == XeroDownloadType.Post)
        {
            reader.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.JSON;
        }
    }



    /// <summary>
    /// Passed to the pager as its finish callback, so the rate gate also applies after the last
    /// request, using the current fileName.
    /// </summary>
    private void OnFinished()
    {
        WaitForRateGate(fileName);
    }
}
