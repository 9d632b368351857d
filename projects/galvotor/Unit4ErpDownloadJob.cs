/*
 * Downloads a Unit4 ERP resource with user name and password and passes the first returned page to
 * the XML file processing. The download definition is read from the command text in two
 * deserialization steps, validated, and turned into a config whose resource URL gets the filters
 * appended as a query string. BasicAuthLoader copies the URL and credentials into its own
 * connection object and returns a page enumerable. The job keeps that enumerator in the base
 * results field and reads only its first item.
 */
using System;
using galvotor.Library.DataReaders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Unit4Erp;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Unit4Erp;

internal sealed class Unit4ErpDownloadJob : XmlDownloaderBase
{
    private BasicAuthLoader downloader = new BasicAuthLoader();

    public override Type GetDefinitionType() =>
        typeof(Unit4ErpDownloadDefinition);

    public override bool Download(IDefinitionSource connectionData)
    {
        return this.DownloadFile(connectionData);
    }

    private bool DownloadFile(IDefinitionSource connectionData)
    {
        bool returnValue = false;
        fileSequence = downloader.pageNumber;
        fileName = connectionData.GetFileDefinition().SourceFile + ".xml";
        var unit4GenericCommandAsString = connectionData.GetCommandText();
        var unit4GenericCommandDeserialized = XmlHelper.DeserializeFromString<XmlGenericCommand>(unit4GenericCommandAsString);
        var unit4Downloaddefinition = XmlHelper.DeserializeFromString<Unit4ErpDownloadDefinition>(unit4GenericCommandDeserialized.DownloadDefinition);

        CheckDownloadDefinitionAndSetFileTypeToTextIfNeeded(connectionData, unit4Downloaddefinition);

        // Filters are used twice: as PostContent here and, through HandleFilters, as a query
        // appended to ResourceUrl.
        var config = new Unit4ErpConfig
        {
            ApiURL = connectionData.GetConnectionObject().Unit4Erp_ServiceUrl,
            UserName = connectionData.GetConnectionObject().Unit4Erp_UserName,
            Password = connectionData.GetConnectionObject().Unit4Erp_Password,
            PostContent = unit4Downloaddefinition.Filters,
            ResourceUrl = RestHelper.CreateResourceUrl(connectionData.GetConnectionObject().Unit4Erp_ServiceUrl, unit4Downloaddefinition.Operation)
        };
        // HandleFilters appends with this separator and switches it to "&" once a filter is added.
        var firstFilter = "?";
        HandleFilters(unit4Downloaddefinition, config, ref firstFilter);

        // The file name uses pageNumber as read before the download starts.
        fileName = unit4Downloaddefinition.Operation + "_" + fileSequence.ToString() + unit4Downloaddefinition.GetFileExtension();
        // Before Download runs, paging can still be null, so the message is just the file name;
        // once ApplyPagingDefaults has run, it reads "Page 1 of 1: " followed by the name.
        ReportAction(downloader?.paging?.CreateProgressMessageText() + fileName);
        // Download stores config, copies ApiURL, UserName and Password into a new Unit4Connection,
        // and passes ResourceUrl and PostContent on with the download type and progress callback.
        results = downloader.Download(config, unit4Downloaddefinition.DownloadType, increaseProgress, connectionData).GetEnumerator();
        ReportAction(downloader?.paging?.CreateProgressMessageText() + fileName);
        WaitBetweenRequests(downloader?.paging?.CreateProgressMessageText() + fileName);
        // Only the first page is processed here.
        returnValue = results.MoveNext();
        WaitForRateGate(downloader?.paging?.CreateProgressMessageText() + fileName);
        if (returnValue)
        {
            returnValue = RestHelper.ProcessResultContentForXmlFile(connectionData.GetFileDefinition(), results.Current);
        }

        return returnValue;
    }

    /// <summary>
    /// Filters are added only when non-blank, with leading '$' and '&amp;' trimmed; for example
    /// "$&amp;top=5" appended to ".../x" gives ".../x?top=5".
    /// </summary>
    private static string HandleFilters(Unit4ErpDownloadDefinition config,
        Unit4ErpConfig unit4ErpConfig, ref string firstFilter)
    {
        if (!string.IsNullOrWhiteSpace(config.Filters))
        {
            // Only the start is trimmed, so a filter like "top=5&skip=10" keeps its inner '&'.
            unit4ErpConfig.ResourceUrl += firstFilter +
                                          config.Filters.TrimStart(new[] { '$', '&' });
            // Any later append would then join as an extra query parameter rather than start a
            // second '?'.
            firstFilter = "&";
        }

        return firstFilter;
    }

    /// <summary>
    /// Throws when Operation is blank; Post downloads switch the file type to Text.
    /// </summary>
    private static void CheckDownloadDefinitionAndSetFileTypeToTextIfNeeded(
        IDefinitionSource connectionData,
        Unit4ErpDownloadDefinition downloadDefinition)
    {
        if (string.IsNullOrWhiteSpace(downloadDefinition.Operation))
        {
            throw new Exception($"Missing Operation for Unit4Erp");
        }

        // For Post, the Text file type is set before the first page is processed.
        if (downloadDefinition.DownloadType == Unit4ErpDownloadType.Post)
        {
            connectionData.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.Text;
        }
    }

    private void increaseProgress()
    {
        // Passed to Download as the progress callback; each call waits on the rate gate.
        WaitForRateGate(fileName);
    }
}
