/*
 * Downloads pages for a definition: DownloadPages records the definition source and returns the
 * page sequence that CreatePageEnumerable builds. PagingSettings holds the offset, limit, page
 * number, page size and cursor token used between pages. ThrowIfXmlError turns a SOAP fault reply
 * into an exception.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using galvotor.Library.DataProviders.Xml.Generic.Modes.GastonSoftware;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.GastonSoftware;
using Newtonsoft.Json.Linq;

internal sealed partial class GastonSoftwarePager
{
    private bool hasMorePages;
    public int PageIndex;
    private bool isPaging;
    public PagingSettings Paging;
    private IDefinitionSource context;
    private Regex errorMatcher = new Regex(@"<html><head><meta.*</body></html>");

    public GastonSoftwarePager() { }

    public IEnumerable<string> DownloadPages(
        GastonSoftwareConfig scfg,
        GastonSoftwareDownloadDefinition definition,
        Action Finished,
        IDefinitionSource source
        )
    {
        context = source;
        return CreatePageEnumerable(scfg, definition, Finished);
    }

    private static void ThrowIfXmlError(string content)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, loading never fetches external DTDs or entities named in the reply.
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(content);
        }
        catch (Exception)
        {
            //Do nothing
        }

        // Only a document with exactly two top-level nodes whose second is SOAP-ENV:Fault throws,
        // for example an XML declaration followed by the fault element. The fault's inner text
        // becomes the message.
        if (doc != null && doc.ChildNodes.Count == 2 && doc.ChildNodes[1].Name == "SOAP-ENV:Fault")
        {
            throw new Exception("Error: " + doc.ChildNodes[1].InnerText);
        }
    }

    private void ResetPaging(JObject first)
    {
        // Starts over with no further pages and every paging value at 1, which means the first
        // page and one item.
        hasMorePages = false;
        Paging = new PagingSettings();

        Paging.SetLimit(1);
        Paging.SetOffset(1);
        Paging.SetPageNumber(1);
        Paging.SetPageSize(1);
    }

    public sealed class PagingSettings
    {
        private int? offset;
        private int? limit;
        private int? pageNumber;
        private int? pageSize;
        private string cursorToken;

        public PagingSettings() { }

        public void SetOffset(int? value)
        {
            offset = value;
        }

        public void SetLimit(int? value)
        {
            limit = value;
        }

        public void SetPageNumber(int? value)
        {
            pageNumber = value;
        }

        public void SetPageSize(int? value)
        {
            pageSize = value;
        }

        /// <summary>
        /// The number of the last page read is the count known so far; unknown counts as 0, so
        /// paging stops.
        /// </summary>
        public int GetPageCount()
        {
            // For example, SetPageNumber(3) makes this return 3, and SetPageNumber(null) makes it
            // return 0.
            return pageNumber.GetValueOrDefault();
        }

        public string Describe()
        {
            // A null value formats as empty text, for example "Page 2, offset , limit 10: ", and
            // the result always ends in a colon and a space.
            return string.Format("Page {0}, offset {1}, limit {2}: ", pageNumber, offset, limit);
        }
    }
}
