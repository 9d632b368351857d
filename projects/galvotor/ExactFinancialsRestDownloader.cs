/*
 * Downloads Exact Financials REST data, one file per Download call. FetchFile rebuilds the
 * configuration from the command text and connection object on each call, but creates the result
 * enumerator from the downloader only once. Later calls therefore advance the same enumeration.
 * Each item returned is handed to XML file processing, and false ends the run when items run out.
 * The parameterless FetchFile overload is passed to the downloader as its callback and only waits
 * on the rate gate.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.ExactFinancialsRest;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.ExactFinancialsRest;
using static galvotor.Library.DataReaders.Xml.Generic.XmlFileDefinition;

internal sealed class ExactFinancialsRestDownloader : XmlDownloaderBase
{
    private ExactFinancialsDownloader downloader = new ExactFinancialsDownloader();

    public override Type GetDefinitionType()
    {
        return typeof(ExactFinancialsRestDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return FetchFile(source);
    }

    private bool FetchFile(IDefinitionSource source)
    {
        bool res = false;
        // The downloader's page counter at this moment numbers the file name built below.
        fileSequence = downloader.pageCounter;
        // A provisional name that stays in place if deserialization or validation below throws.
        fileName = source.GetFileDefinition().SourceFile + StringResources.GetString(-373312846);

        var command = XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText());
        var downloadDefinition = XmlHelper.DeserializeFromString<ExactFinancialsRestDownloadDefinition>(command.DownloadDefinition);

        CompleteDownloadDefinition(source, downloadDefinition);

        var config = new ExactFinancialsRestConfig();
        config.AccessToken = source.GetConnectionObject().ExactFinancialsRest_AccessToken;
        config.WebserviceUrl = source.GetConnectionObject().ExactFinancialsRest_WebserviceUrl;
        config.Filter = downloadDefinition.Filters;

        config.ResourceUrl = RestHelper.AppendRestPath(source.GetConnectionObject().ExactFinancialsRest_WebserviceUrl, downloadDefinition.Operation);
        // For example, Operation "Accounts", sequence 2 and an extension of ".json" give
        // "Accounts_2.json".
        fileName = downloadDefinition.Operation + "_" + fileSequence.ToString() + downloadDefinition.GetFileExtension();

        ReportAction(downloader?.throttle?.Describe() + fileName);
        if (results == null)
        {
            results = downloader.StartDownload(config, downloadDefinition.DownloadType, FetchFile, downloadDefinition.UsePaging, source).GetEnumerator();
        }

        ReportAction(downloader?.throttle?.Describe() + fileName);
        // The fixed delay comes before fetching the next item and the rate gate after it, so both
        // pauses separate consecutive requests.
        WaitBetweenRequests(downloader?.throttle?.Describe() + fileName);
        res = results.MoveNext();
        WaitForRateGate(downloader?.throttle?.Describe() + fileName);

        if (res == true)
        {
            res = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);
        }

        return res;
    }

    private static void CompleteDownloadDefinition(IDefinitionSource source, ExactFinancialsRestDownloadDefinition downloadDefinition)
    {
        if (string.IsNullOrWhiteSpace(downloadDefinition.Operation))
        {
            throw new Exception("Deserialized download definition invalid (no operation set)");
        }

        // Post downloads switch the file definition to JSON before any content is processed.
        if (downloadDefinition.DownloadType == ExactFinancialsRestDownloadType.Post)
        {
            source.GetFileDefinition().FileType = XmlFileTypeEnum.JSonFile;
        }
    }

    private void FetchFile()
    {
        WaitForRateGate(fileName);
    }
}
