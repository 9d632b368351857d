/*
 * Downloads one web-service result for an Inventive definition and hands it to the XML file
 * processing. The command text is deserialized into a generic command, whose DownloadDefinition
 * string is deserialized again, checked, and turned into a config holding the URL, access token
 * and filters. The downloader's enumerator is kept in the base results field, but only its first
 * item is read and processed, with progress reports and rate-gate waits around that first fetch.
 */
using System;
using galvotor.Library.DataReaders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Inventive;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Inventive;

internal sealed class InventiveDownloadJob : XmlDownloaderBase
{
    private DataFetcher downloader = new DataFetcher();

    public override Type GetDefinitionType() =>
        typeof(InventiveDownloadDefinition);

    public override bool Download(IDefinitionSource connectionData)
    {
        return this.DownloadFile(connectionData);
    }

    /// <summary>
    /// Downloads and stores only the first result; the response is passed on without reshaping.
    /// </summary>
    private bool DownloadFile(IDefinitionSource connectionData)
    {
        var returnValue = false;
        fileSequence = downloader.PageSize;
        fileName = connectionData.GetFileDefinition().SourceFile + ".xml";
        // The command text holds the download definition as an embedded string, so it is
        // deserialized in two steps.
        var inventiveGenericCommand = XmlHelper
            .DeserializeFromString<XmlGenericCommand>(connectionData.GetCommandText());
        var downloadDefinition =
            XmlHelper.DeserializeFromString<InventiveDownloadDefinition>(inventiveGenericCommand
                .DownloadDefinition);

        CheckDownloadDefinitionAndSetFileTypeToTextIfNeeded(connectionData, downloadDefinition);

        var config = new InventiveConfig
        {
            WebserviceUrl = connectionData.GetConnectionObject().Inventive_WebserviceUrl,
            AccessToken = connectionData.GetConnectionObject().Inventive_AccessToken,
            Filter = downloadDefinition.Filters,
            ResourceUrl = RestHelper.CreateResourceUrl(connectionData.GetConnectionObject().Inventive_WebserviceUrl,
                downloadDefinition.Operation)
        };

        // For example, Operation "orders" with fileSequence 50 and an extension of ".json" gives
        // "orders_50.json".
        fileName = downloadDefinition.Operation + "_" + fileSequence + downloadDefinition.GetFileExtension();
        // If Counters is null, the null-conditional yields null and concatenation treats it as
        // empty, so only the file name is reported.
        ReportAction(downloader?.Counters?.CreateProgressMessageText() + fileName);
        // increaseProgress is passed in so the downloader can send each progress step through the
        // rate gate.
        results = downloader.EnumerateDownloads(config, downloadDefinition.DownloadType,
                increaseProgress, downloadDefinition.PageSize, connectionData)
            .GetEnumerator();
        ReportAction(downloader?.Counters?.CreateProgressMessageText() + fileName);
        WaitBetweenRequests(downloader?.Counters?.CreateProgressMessageText() + fileName);
        // False means the service returned nothing, and then no file is processed.
        returnValue = results.MoveNext();
        // The rate gate is awaited after the first fetch and before its content is processed.
        WaitForRateGate(downloader?.Counters?.CreateProgressMessageText() + fileName);
        if (returnValue)
        {
            returnValue =
                RestHelper.ProcessResultContentForXmlFile(connectionData.GetFileDefinition(), results.Current);
        }

        return returnValue;
    }

    /// <summary>
    /// Throws when Operation is blank; Post downloads switch the file type to Text.
    /// </summary>
    private static void CheckDownloadDefinitionAndSetFileTypeToTextIfNeeded(
        IDefinitionSource connectionData,
        InventiveDownloadDefinition downloadDefinition)
    {
        if (string.IsNullOrWhiteSpace(downloadDefinition.Operation))
        {
            throw new Exception($"Missing Operation for Webservice");
        }

        // The Text file type is set on the file definition before the result is processed at the
        // end of DownloadFile.
        if (downloadDefinition.DownloadType == InventiveDownloadType.Post)
        {
            connectionData.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.Text;
        }
    }

    /// <summary>
    /// Throttles each progress step through the rate gate.
    /// </summary>
    private void increaseProgress()
    {
        WaitForRateGate(fileName);
    }
}
