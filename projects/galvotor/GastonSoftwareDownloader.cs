/*
 * Fetches one XML result from a web service and passes it to the shared XML-file processing.
 * FetchFile(IDefinitionSource) deserializes the command and its download definition and copies
 * URL, token and authentication key from the connection object. It then requires a request type,
 * names the output file and reads the first item from the pager's enumeration. The parameterless
 * FetchFile overload is the callback handed to the pager and only waits on the rate gate.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.GastonSoftware;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.GastonSoftware;
using static galvotor.Library.DataReaders.Xml.Generic.XmlFileDefinition;

internal sealed class GastonSoftwareDownloader : XmlDownloaderBase
{
    private GastonSoftwarePager downloader = new GastonSoftwarePager();

    public override Type GetDefinitionType()
    {
        return typeof(GastonSoftwareDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return FetchFile(source);
    }

    private bool FetchFile(IDefinitionSource source)
    {
        bool res = false;
        fileSequence = downloader.PageIndex;
        fileName = source.GetFileDefinition().SourceFile + StringResources.GetString(-373312846);

        var command = XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText());
        var downloadDefinition = XmlHelper.DeserializeFromString<GastonSoftwareDownloadDefinition>(command.DownloadDefinition);

        var config = new GastonSoftwareConfig();
        config.WebserviceUrl = source.GetConnectionObject().GastonSoftware_WebserviceUrl;
        config.Token = source.GetConnectionObject().GastonSoftware_Token;
        config.AuthenticationKey = source.GetConnectionObject().GastonSoftware_AuthenticationKey;

        CompleteDownloadDefinition(source, downloadDefinition);

        // For example, request type "Orders" at page index 2 gives "Orders_2" followed by whatever
        // GetFileExtension returns.
        fileName = downloadDefinition.RequestType + "_" + fileSequence.ToString() + downloadDefinition.GetFileExtension();

        ReportAction(downloader?.Paging?.Describe() + fileName);
        results = downloader.DownloadPages(config, downloadDefinition, FetchFile, source).GetEnumerator();

        ReportAction(downloader?.Paging?.Describe() + fileName);
        WaitBetweenRequests(downloader?.Paging?.Describe() + fileName);
        // A false result means the pager yielded nothing, and nothing is processed.
        res = results.MoveNext();
        WaitForRateGate(downloader?.Paging?.Describe() + fileName);

        if (res == true)
        {
            res = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);
        }

        return res;
    }

    private static void CompleteDownloadDefinition(IDefinitionSource source, GastonSoftwareDownloadDefinition downloadDefinition)
    {
        if (string.IsNullOrWhiteSpace(downloadDefinition.RequestType))
        {
            // An empty or whitespace request type stops the download before any request is made.
            throw new Exception(StringResources.GetString(-373312176));
        }

        // The file type is always forced to XmlFile here, replacing the type the reader set when
        // it chose this handler.
        source.GetFileDefinition().FileType = XmlFileTypeEnum.XmlFile;
    }

    private void FetchFile()
    {
        WaitForRateGate(fileName);
    }
}
