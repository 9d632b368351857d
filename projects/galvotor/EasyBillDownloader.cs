/*
 * Downloads one page of data from a REST service for the reader it is given and hands that content
 * to the shared XML-file processing. DownloadFile deserializes the generic command and then its
 * embedded download definition, and checks the definition. It then builds an EasyBillConfig from
 * the reader's connection object and extends the service URL with filters and page size. Last, it
 * pulls the first result from the pager. The pager receives OnFinished so it can wait on the rate
 * gate between its own requests.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.EasyBill;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.EasyBill;
using galvotor.Library.DataReaders.Xml.Generic;
using static galvotor.Library.DataReaders.Xml.Generic.XmlFileDefinition;

internal sealed class EasyBillDownloader : XmlDownloaderBase
{
    /// <summary>
    /// Pager kept for the whole life of this downloader; its pageIndex feeds fileSequence, and its
    /// paging description prefixes every progress message.
    /// </summary>
    private EasyBillPager downloader = new EasyBillPager();
    public EasyBillDownloader() : base() { }

    public override Type GetDefinitionType() => typeof(EasyBillDownloadDefinition);

    public override bool Download(IDefinitionSource reader)
    {
        return DownloadFile(reader);
    }

    private bool DownloadFile(IDefinitionSource reader)
    {
        bool Downloaded = false;

        fileSequence = downloader.pageIndex;

        fileName = reader.GetFileDefinition().SourceFile + ".xml";

        XmlGenericCommand command = XmlHelper.DeserializeFromString<XmlGenericCommand>(reader.GetCommandText());

        EasyBillDownloadDefinition d = XmlHelper.DeserializeFromString<EasyBillDownloadDefinition>(command.DownloadDefinition);


        ManageOperations(reader, d);


        EasyBillConfig config = new EasyBillConfig();

        config.SetAuthenticationType(reader.GetConnectionObject().EasyBill_AuthenticationType);
        config.BearerToken_ApiKey = reader.GetConnectionObject().EasyBill_BearerToken_ApiKey;
        config.ServiceUrl = RestHelper.GetUriFromAddressOperation(reader.GetConnectionObject().EasyBill_ServiceUrl, d.Operation);

        // The first query parameter must start with '?' and any later one with '&'; symbol carries
        // that choice from AppendFilters into AppendPageSize.
        string symbol = $"?";



        AppendFilters(d, config, ref symbol);
        AppendPageSize(reader, config, symbol);

        fileName = d.Operation + "-" + fileSequence.ToString() + d.GetFileExtension();
        ReportAction(downloader?.paging?.PagingTitle() + fileName);
        WaitBetweenRequests(downloader?.paging?.PagingTitle() + fileName);

        // Only the first item of the new enumeration is read; if there is none, Download returns
        // false and the file definition is not processed.
        results = downloader.Enumerate(config, d.DownloadType, OnFinished, reader).GetEnumerator();
        ReportAction(downloader?.paging?.PagingTitle() + fileName);
        Downloaded = results.MoveNext();//Get first part!
        WaitForRateGate(downloader?.paging?.PagingTitle() + fileName);

        if (Downloaded)
        {

            Downloaded = RestHelper.ProcessResultContentForXmlFile(reader.GetFileDefinition(), results.Current);
        }

        return Downloaded;
    }

    private static void ManageOperations(IDefinitionSource reader, EasyBillDownloadDefinition d)
    {
        // A missing operation is rejected before any URL is built, because the operation is part
        // of both the service URL and the output file name.
        if (string.IsNullOrWhiteSpace(d.Operation))
        {
            throw new Exception(StringResources.GetString(-373312748));
        }

        if (d.DownloadType == EasyBillDownloadType.DownloadDataInBase64String)
        {
            // Base64 downloads switch the shared file definition's type, so later processing of
            // the result treats it as a Base64 string.
            reader.GetFileDefinition().FileType = XmlFileTypeEnum.Base64String;
        }
    }

    private static string AppendFilters(EasyBillDownloadDefinition d, EasyBillConfig config, ref string symbol)
    {
        if (!string.IsNullOrWhiteSpace(d.Filters))
        {
            // Leading '$' and '&' characters are stripped so the filter text joins cleanly:
            // filters "$&status=open" with page size 50 give a URL ending in
            // "?status=open&pageSize=50", while no filters give "?pageSize=50".
            config.ServiceUrl = config.ServiceUrl + symbol + d.Filters.TrimStart("$&".ToCharArray());
            symbol = "&";
        }

        return symbol;
    }

    private static void AppendPageSize(IDefinitionSource reader, EasyBillConfig config, string symbol)
    {

        if (reader.GetConnectionObject().PageSize.HasValue)
        {
            config.ServiceUrl = config.ServiceUrl + symbol + string.Format("pageSize={0}", reader.GetConnectionObject().PageSize);
        }
    }



    private void OnFinished()
    {
        WaitForRateGate(fileName);
    }
}
