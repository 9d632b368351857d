/*
 * Paging envelope with nullable page, pages, limit and total, plus the items payload as one raw
 * string. PagingTitle turns the counters into a label.
 */
using System.Text;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.EasyBill
{
    public class EasyBillList
    {

        #region Init
        private int? _page;
        private int? _pages;
        private int? _limit;
        private int? _total;
        private string _data;
        #endregion
        #region Constructor
        public EasyBillList()
        {
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Formats a pattern from the string resource table with page * limit and total. Page 3
        /// with limit 25 gives 75. A null page or limit makes the product null, which prints as
        /// empty, and so does a null total.
        /// </summary>
        public string PagingTitle()
        {
            return string.Format(global::StringResources.GetString(-373315739), (page * limit), total);
        }
        #endregion

        #region Properties
        public int? page { get => _page; set => _page = value; }
        public int? pages { get => _pages; set => _pages = value; }
        public int? limit { get => _limit; set => _limit = value; }
        public int? total { get => _total; set => _total = value; }

        /// <summary>
        /// items reads and writes _data; the payload stays an unparsed string.
        /// </summary>
        public string items { get => _data; set => _data = value; }
        #endregion
    }
}
