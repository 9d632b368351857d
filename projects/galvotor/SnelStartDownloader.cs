/*
 * Downloads SnelStart data, one result per Download call. FetchFile deserializes the download
 * definition, checks it and builds the SnelStart configuration from the connection object. It then
 * asks the pager for an enumeration, reads its next item and gives it to XML file processing,
 * returning false when none is left. Reporting, the fixed delay and the rate gate wrap the fetch.
 * The parameterless FetchFile overload is the callback the pager receives, and it only waits on
 * the rate gate.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.SnelStart;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.SnelStart;
using static galvotor.Library.DataReaders.Xml.Generic.XmlFileDefinition;

internal sealed class SnelStartDownloader : XmlDownloaderBase
{
    private SnelStartPager downloader = new SnelStartPager();

    public override Type GetDefinitionType()
    {
        return typeof(SnelStartDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return FetchFile(source);
    }

    private bool FetchFile(IDefinitionSource source)
    {
        bool res = false;
        // The pager's page number at this moment becomes the sequence in the file name.
        fileSequence = downloader.pageNumber;
        fileName = source.GetFileDefinition().SourceFile + StringResources.GetString(-373312846);

        var command = XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText());
        var downloadDefinition = XmlHelper.DeserializeFromString<SnelStartDownloadDefinition>(command.DownloadDefinition);

        CompleteDownloadDefinition(source, downloadDefinition);

        var config = new SnelStartConfig();
        config.ApiURL = source.GetConnectionObject().SnelStart_ServiceUrl;
        config.AuthUrl = source.GetConnectionObject().SnelStart_AuthUrl;
        config.OffSiteKeyId = source.GetConnectionObject().SnelStart_OffSiteKeyId;
        config.SubscriptionKey = "5c2e95e0c12e4fccbaa9838dbf4cd00f";
        config.Filter = downloadDefinition.Filters;

        config.ResourceUrl = RestHelper.AppendRestPath(source.GetConnectionObject().SnelStart_ServiceUrl, downloadDefinition.Operation);
        // For example, Operation "Customers" with sequence 0 and an extension ".xml" gives
        // "Customers_0.xml".
        fileName = downloadDefinition.Operation + "_" + fileSequence.ToString() + downloadDefinition.GetFileExtension();

        ReportAction(downloader?.paging?.Describe() + fileName);
        // Download is called and the enumerator replaced on every FetchFile call; the OData paging
        // flag from the definition is passed through.
        results = downloader.Download(config, downloadDefinition.DownloadType, FetchFile, downloadDefinition.UseOdataPaging, source).GetEnumerator();

        ReportAction(downloader?.paging?.Describe() + fileName);
        WaitBetweenRequests(downloader?.paging?.Describe() + fileName);
        res = results.MoveNext();
        WaitForRateGate(downloader?.paging?.Describe() + fileName);

        if (res == true)
        {
            res = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);
        }

        return res;
    }

    private static void CompleteDownloadDefinition(IDefinitionSource source, SnelStartDownloadDefinition downloadDefinition)
    {
        if (string.IsNullOrWhiteSpace(downloadDefinition.Operation))
        {
            throw new Exception("Deserialized download definition invalid (no operation set)");
        }

        // Post downloads are marked as JSON files before any content is processed.
        if (downloadDefinition.DownloadType == SnelStartDownloadType.Post)
        {
            source.GetFileDefinition().FileType = XmlFileTypeEnum.JSonFile;
        }
    }

    private void FetchFile()
    {
        WaitForRateGate(fileName);
    }
}
