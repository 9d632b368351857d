/*
 * Downloads data from an Economic web service and passes the raw response on to the XML file
 * pipeline. Download goes straight to DownloadFile. DownloadFile unpacks and validates the nested
 * definition, builds an EconomicConfig from the connection settings, joins the service URL and
 * operation, and reads the first result from EconomicPager. OnPageDownloaded is handed to the
 * pager as its progress callback, so paging is paced by the rate gate.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Economic;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Economic;
using galvotor.Library.DataReaders.Xml.Generic;

internal sealed class EconomicDownloader : XmlDownloaderBase
{
    private EconomicPager downloader = new EconomicPager();

    public override Type GetDefinitionType()
    {
        return typeof(EconomicDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return DownloadFile(source);
    }

    private bool DownloadFile(IDefinitionSource source)
    {
        bool result = false;
        // The file sequence is taken from the pager's current page number before any request runs.
        fileSequence = downloader.pageNumber;
        fileName = source.GetFileDefinition().SourceFile + StringResources.GetString(-373312846);

        // The command text holds serialized XML whose DownloadDefinition property is itself a
        // serialized definition, so it is deserialized twice.
        var definition = XmlHelper.DeserializeFromString<EconomicDownloadDefinition>(XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText()).DownloadDefinition);
        // Must precede URL building because CombineUrl uses Operation, which Validate rejects when
        // blank.
        Validate(source, definition);

        var config = new EconomicConfig
        {
            AccessId = source.GetConnectionObject().Economic_AppAccessId,
            ClientSecret = source.GetConnectionObject().Economic_CustomApp_AppClientSecret,
            WebserviceUrl = source.GetConnectionObject().Economic_WebserviceUrl,
            Filter = definition.Filters,
            ApplicationType = source.GetConnectionObject().Economic_ApplicationType,
            AuthorizationUrl = source.GetConnectionObject().Economic_AuthorizationUrl
        };
        config.ResourceUrl = RestHelper.CombineUrl(source.GetConnectionObject().Economic_WebserviceUrl, definition.Operation);

        // Replaces the name set earlier with one built from operation, sequence number and the
        // definition's file extension.
        fileName = definition.Operation + StringResources.GetString(-373312782) + fileSequence.ToString() + definition.GetFileExtension();

        ReportAction(downloader?.paging?.GetStatusText() + fileName);
        results = downloader.Download(config, definition.DownloadType, OnPageDownloaded, definition.PageSize, source).GetEnumerator();
        ReportAction(downloader?.paging?.GetStatusText() + fileName);
        WaitBetweenRequests(downloader?.paging?.GetStatusText() + fileName);
        // Only the first result is consumed; false means nothing was returned and no content is
        // processed.
        result = results.MoveNext();
        WaitForRateGate(downloader?.paging?.GetStatusText() + fileName);

        if (result)
        {
            // Unlike the Abas ERP job, the response text is passed through without conversion.
            result = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);
        }

        return result;
    }

    /// <summary>
    /// Throws on a blank Operation; Post downloads switch the file definition to Json so the
    /// response is read as JSON.
    /// </summary>
    private static void Validate(IDefinitionSource source, EconomicDownloadDefinition definition)
    {
        if (string.IsNullOrWhiteSpace(definition.Operation))
        {
            throw new Exception(StringResources.GetString(-373312281));
        }

        if (definition.DownloadType == EconomicDownloadType.Post)
        {
            source.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.Json;
        }
    }

    private void OnPageDownloaded()
    {
        WaitForRateGate(fileName);
    }
}
