/*
 * Runs one Adfinity Online download step: it unpacks the download definition, builds an
 * AdfinityOnlineConfig from connection and definition settings, and pulls the first page from an
 * AdfinityOnlinePager. That page goes to RestHelper.ProcessResultContentForXmlFile, and Download
 * returns its result. Pacing uses inherited helpers: one wait before the first page, a rate-gate
 * wait after it, and another whenever the pager calls OnPageDownloaded.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AdfinityOnline;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.AdfinityOnline;
using galvotor.Library.DataReaders.Xml.Generic;

internal sealed class AdfinityOnlineDownloader : XmlDownloaderBase
{
    /// <summary>
    /// RunDownload copies its pageIndex into fileSequence first, so the file name carries the
    /// pager's current page.
    /// </summary>
    private AdfinityOnlinePager adfinityDownloader = new AdfinityOnlinePager();

    public override Type GetDefinitionType()
    {
        return typeof(AdfinityOnlineDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return RunDownload(source);
    }

    private bool RunDownload(IDefinitionSource source)
    {
        fileSequence = adfinityDownloader.pageIndex;
        fileName = source.GetFileDefinition().SourceFile + StringResources.GetString(-373312846);

        // The command text is an XmlGenericCommand whose DownloadDefinition string is itself XML,
        // hence two deserializations.
        var definition = XmlHelper.DeserializeFromString<AdfinityOnlineDownloadDefinition>(
            XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText()).DownloadDefinition);
        Validate(source, definition);

        var config = new AdfinityOnlineConfig
        {
            ApiURL = source.GetConnectionObject().AdfinityOnline_WebserviceUrl,
            AdfinityDatabase = source.GetConnectionObject().AdfinityOnline_DatabaseName,
            AdfinityEnvirmentNumber = source.GetConnectionObject().AdfinityOnline_EnvironmentNumber,
            UserName = source.GetConnectionObject().AdfinityOnline_UserName,
            Password = source.GetConnectionObject().AdfinityOnline_Password,
            Filter = definition.Filters,
            ResourceUrl = RestHelper.CombineUrl(source.GetConnectionObject().AdfinityOnline_WebserviceUrl, definition.Operation)
        };

        fileName = definition.Operation + StringResources.GetString(-373312782) + fileSequence.ToString() + definition.GetFileExtension();
        // With no pager or paging object the ?. chain yields null, which concatenates as empty,
        // leaving just fileName.
        ReportAction(adfinityDownloader?.paging?.PagingTitle() + fileName);
        results = adfinityDownloader.Enumerate(config, definition.DownloadType, OnPageDownloaded, definition.UsePaging, definition.PageSize, source).GetEnumerator();
        ReportAction(adfinityDownloader?.paging?.PagingTitle() + fileName);
        WaitBetweenRequests(adfinityDownloader?.paging?.PagingTitle() + fileName);
        // Only the first page is consumed here; the enumerator stays in the inherited results
        // field.
        var hasResult = results.MoveNext();
        WaitForRateGate(adfinityDownloader?.paging?.PagingTitle() + fileName);

        if (hasResult)
            hasResult = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);

        return hasResult;
    }

    private static void Validate(IDefinitionSource source, AdfinityOnlineDownloadDefinition definition)
    {
        if (string.IsNullOrWhiteSpace(definition.Operation))
            throw new Exception(StringResources.GetString(-373312612));

        // Post downloads switch the file definition to JSON before any page is processed.
        if (definition.DownloadType == AdfinityOnlineDownloadType.Post)
            source.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.Json;
    }

    private void OnPageDownloaded()
    {
        WaitForRateGate(fileName);
    }
}
