/*
 * Runs one Logic4 download step: it unpacks the download definition, builds a Logic4Config from
 * the connection object, picks the API key pair, and asks Logic4Helper for an enumerator of result
 * pages. Only the first page is pulled and handed to RestHelper.ProcessResultContentForXmlFile,
 * and Download returns its result. Inherited pacing waits surround that first request.
 * OnPageDownloaded is passed to the helper as a callback and waits on the rate gate under the
 * current fileName.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Logic4;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Logic4;
using galvotor.Library.DataReaders.Xml.Generic;

internal sealed class Logic4Downloader : XmlDownloaderBase
{
    private Logic4Helper logic4Helper = new Logic4Helper();

    public override Type GetDefinitionType()
    {
        return typeof(Logic4DownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return RunDownload(source);
    }

    private bool RunDownload(IDefinitionSource source)
    {
        // fileSequence is taken from the helper's pageIndex before the definition is read.
        fileSequence = logic4Helper.pageIndex;
        fileName = source.GetFileDefinition().SourceFile + StringResources.GetString(-373312846);

        var definition = XmlHelper.DeserializeFromString<Logic4DownloadDefinition>(
            XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText()).DownloadDefinition);
        Validate(source, definition);

        var config = new Logic4Config
        {
            ApiURL = source.GetConnectionObject().Logic4_ServiceUrl,
            CompanyKey = source.GetConnectionObject().Logic4_CompanyKey,
            AdminstrationId = source.GetConnectionObject().Logic4_AdministrationId,
            UserId = int.Parse(source.GetConnectionObject().Logic4_UserId),
            UserBearer = null,
            PostContent = definition.Filters
        };

        // A Logic4_DevelopersAccount of 0 takes the key pair from string resources; any other
        // value uses the keys stored on the connection.
        if (source.GetConnectionObject().Logic4_DevelopersAccount == 0)
        {
            config.PublicKey = StringResources.GetString(-373311848);
            config.SecretKey = StringResources.GetString(-373311813);
        }
        else
        {
            config.PublicKey = source.GetConnectionObject().Logic4_PublicKey;
            config.SecretKey = source.GetConnectionObject().Logic4_SecretKey;
        }

        config.ResourceUrl = RestHelper.CombineUrl(source.GetConnectionObject().Logic4_ServiceUrl, definition.Operation);

        fileName = definition.Operation + StringResources.GetString(-373312782) + fileSequence.ToString() + definition.GetFileExtension();
        ReportAction(logic4Helper?.paging?.PagingTitle() + fileName);
        // The helper gets no paging flag or page size here, only config, download type, callback
        // and source.
        results = logic4Helper.Enumerate(config, definition.DownloadType, OnPageDownloaded, source).GetEnumerator();
        ReportAction(logic4Helper?.paging?.PagingTitle() + fileName);
        WaitBetweenRequests(logic4Helper?.paging?.PagingTitle() + fileName);
        var hasResult = results.MoveNext();
        WaitForRateGate(logic4Helper?.paging?.PagingTitle() + fileName);

        if (hasResult)
            hasResult = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);

        return hasResult;
    }

    private static void Validate(IDefinitionSource source, Logic4DownloadDefinition definition)
    {
        if (string.IsNullOrWhiteSpace(definition.Operation))
            throw new Exception(StringResources.GetString(-373311910));

        // Post definitions mark the file definition as JSON; other types leave its file type
        // unchanged.
        if (definition.DownloadType == Logic4DownloadType.Post)
            source.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.Json;
    }

    private void OnPageDownloaded()
    {
        WaitForRateGate(fileName);
    }
}
