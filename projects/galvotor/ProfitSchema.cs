/*
 * Builds the table list for the AFAS Profit provider from the connection string held by
 * Database.DataProvider. In webservice mode each name in conn.Tables is fetched through
 * ServiceHelper and parsed. In file mode every file matching a path mask is loaded. Either way
 * each source becomes one ProfitTable carrying its XML node and a back-reference to this schema,
 * and webservice failures are stored on the table instead of being thrown. Views is always empty,
 * and the setters and the TechnicalName getter throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.AfasProfit;
using galvotor.Webservices.AFAS.Profit;

class ProfitSchema : IDataProviderSchema
{
    ServiceHelper serviceHelper;
    List<IDataProviderTable> dp_Tables;

    #region IDataProviderSchema Members

    public string Name { get; set; }

    public IEnumerable<IDataProviderTable> Tables
    {
        get
        {
            // Every read of Tables reconnects or rereads the files and replaces the list, so
            // nothing is cached between calls. Database and its DataProvider must already be set,
            // or this line throws.
            dp_Tables = new List<IDataProviderTable>();
            AfasProfitConnectionStringBuilder builder = new AfasProfitConnectionStringBuilder();

            builder.ConnectionString = this.Database.DataProvider.ConnectionString;
            AfasProfitConnectionObject conn = builder.GetConnectionObject();

            // Any mode other than "Webservice" (in any case) is treated as file mode.
            if (string.Equals(conn.Mode, "Webservice", StringComparison.OrdinalIgnoreCase))
            {
                serviceHelper = new ServiceHelper();
                foreach (string item in conn.Tables)
                {
                    string response = string.Empty;
                    ProfitTable tbl = new ProfitTable();
                    XmlDocument xmlDoc;
                    // A failure in the call, the parse or the node walk is caught below. The table
                    // is still added with its error recorded, so one bad name does not stop the
                    // loop.
                    try
                    {
                        response = serviceHelper.GetData(conn.Server, new galvotor.Library.ConfigItems.Config.ConfigItems.ProxyConfig(), conn.Token, item, string.Empty, 0, 0);

                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(response);

                        // The node walk takes the first child six levels down, and the table node
                        // sits two levels below that. If any level is absent, FirstChild yields
                        // null and the next access throws.
                        XmlNode n = xmlDoc.FirstChild.FirstChild.FirstChild.FirstChild.FirstChild.FirstChild;
                        tbl.SetNode(n.FirstChild.FirstChild);
                        tbl.ParentSchema = this;
                        tbl.Name = item;
                        tbl.SetHasError(false);
                        tbl.SetErrorMessage(string.Empty);
                    }
                    catch (Exception ex)
                    {
                        // A failed table keeps a null node and no document. Callers should check
                        // GetHasError before using GetNode.
                        tbl.SetNode(null);
                        tbl.ParentSchema = this;
                        tbl.SetHasError(true);
                        tbl.SetErrorMessage(ex.Message);
                        tbl.Name = item;
                    }

                    dp_Tables.Add(tbl);
                }
            }
            else
            {
                // The setting is split at the last backslash or slash into directory and file mask,
                // e.g. "C:\exports\*.xml" gives "C:\exports" and "*.xml". Without either, pos is
                // -1 and Substring throws.
                int pos = conn.File.LastIndexOfAny(new[] { '\\', '/' });
                string basePath = conn.File.Substring(0, pos);
                string filemask = conn.File.Substring(pos + 1);

                // A mask that matches nothing gives an empty table list. A directory that does not
                // exist throws DirectoryNotFoundException.
                string[] files = Directory.GetFiles(basePath, filemask);

                foreach (string item in files)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // Unlike webservice mode, nothing here catches load or navigation errors, so
                    // one unreadable file makes the whole Tables read throw.
                    xmlDoc.Load(item);

                    XmlNode n = xmlDoc.FirstChild.FirstChild.FirstChild.FirstChild.FirstChild.FirstChild;

                    ProfitTable tbl = new ProfitTable();
                    tbl.SetNode(n.FirstChild.FirstChild);
                    // Only file-mode tables keep their whole document. For webservice tables
                    // GetDocument returns null.
                    tbl.SetDocument(xmlDoc);
                    tbl.ParentSchema = this;
                    // The table is named from the AfasBaseApp attribute of the node, not from the
                    // file name. If the attribute is absent, the indexer yields null and this line
                    // throws.
                    tbl.Name = n.Attributes["AfasBaseApp"].InnerText;
                    dp_Tables.Add(tbl);
                }
            }

            return dp_Tables;
        }
        set
        { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A fresh empty list is returned on every read.
    /// </summary>
    public IEnumerable<IDataProviderView> Views
    {
        get { return new List<IDataProviderView>(); }
        set { throw new NotSupportedException(); }
    }

    public IDataProviderDatabase Database { get; set; }

    public string TechnicalName
    {
        get { throw new NotSupportedException(); }
    }

    #endregion
}
