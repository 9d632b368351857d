/*
 * Runs one Visma eAccounting download step: it unpacks the download definition and builds a
 * VismaEAccountingConfig holding the OAuth endpoints, client settings, filter and page size. It
 * then starts FeedPager.DownloadPages for the definition's Operation. Only the first page is
 * pulled here and passed to RestHelper.ProcessResultContentForXmlFile, and Download returns its
 * result. Inherited helpers pace the requests, and OnPageDownloaded waits on the rate gate each
 * time the pager calls it.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.VismaEAccounting;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.VismaEAccounting;
using galvotor.Library.DataReaders.Xml.Generic;

internal sealed class VismaEAccountingDownloader : XmlDownloaderBase
{
    private FeedPager feedPager = new FeedPager();

    public override Type GetDefinitionType()
    {
        return typeof(VismaEAccountingDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return RunDownload(source);
    }

    private bool RunDownload(IDefinitionSource source)
    {
        // The pager's currentPage seeds fileSequence, which becomes part of the file name built
        // after validation.
        fileSequence = feedPager.currentPage;
        fileName = source.GetFileDefinition().SourceFile + StringResources.GetString(-373312846);

        // Nested XML: the command's DownloadDefinition string is deserialized a second time into
        // the Visma definition.
        var definition = XmlHelper.DeserializeFromString<VismaEAccountingDownloadDefinition>(
            XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText()).DownloadDefinition);
        Validate(source, definition);

        var config = new VismaEAccountingConfig
        {
            AuthUrl = source.GetConnectionObject().VismaEAccounting_AuthUrl,
            TokenUrl = source.GetConnectionObject().VismaEAccounting_TokenUrl,
            ClientId = source.GetConnectionObject().VismaEAccounting_ClientId,
            ClientSecret = source.GetConnectionObject().VismaEAccounting_ClientSecret,
            RedirectUrl = source.GetConnectionObject().VismaEAccounting_RedirectUrl,
            Scope = source.GetConnectionObject().VismaEAccounting_Scopes,
            Resource = source.GetConnectionObject().VismaEAccounting_WebServiceUrl,
            Filter = definition.Filters,
            PageSize = definition.PageSize,
            OffSiteKeyId = source.GetConnectionObject().VismaEAccounting_OffSiteKeyId
        };

        config.ResourceUrl = RestHelper.CombineUrl(source.GetConnectionObject().VismaEAccounting_WebServiceUrl, definition.Operation);

        fileName = definition.Operation + StringResources.GetString(-373312782) + fileSequence.ToString() + definition.GetFileExtension();
        // Paging is read through ?., so a null pager or Paging object reports only fileName.
        ReportAction(feedPager?.Paging?.PagingTitle() + fileName);
        // Operation is passed on its own as well as inside config.ResourceUrl.
        results = feedPager.DownloadPages(config, definition.Operation, definition.DownloadType, OnPageDownloaded, source).GetEnumerator();
        ReportAction(feedPager?.Paging?.PagingTitle() + fileName);
        WaitBetweenRequests(feedPager?.Paging?.PagingTitle() + fileName);
        // The first MoveNext comes after WaitBetweenRequests, and the rate-gate wait follows it.
        var hasResult = results.MoveNext();
        WaitForRateGate(feedPager?.Paging?.PagingTitle() + fileName);

        if (hasResult)
            hasResult = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);

        return hasResult;
    }

    private static void Validate(IDefinitionSource source, VismaEAccountingDownloadDefinition definition)
    {
        if (string.IsNullOrWhiteSpace(definition.Operation))
            throw new Exception(StringResources.GetString(-373315884));

        // For Post the file definition is switched to JSON before results are processed.
        if (definition.DownloadType == VismaEAccountingDownloadType.Post)
            source.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.Json;
    }

    private void OnPageDownloaded()
    {
        WaitForRateGate(fileName);
    }
}
