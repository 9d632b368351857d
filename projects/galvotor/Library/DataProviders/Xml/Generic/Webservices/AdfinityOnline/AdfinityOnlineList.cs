/*
 * Paging envelope made of four nullable counters (page, pages, limit, total) and the item payload
 * kept as one raw string. PagingTitle builds a display label from the counters.
 */
using System.Text;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.AdfinityOnline
{
    public class AdfinityOnlineList
    {

        #region Init
        private int? _page;
        private int? _pages;
        private int? _limit;
        private int? _total;
        private string _data;
        #endregion
        #region Constructor
        public AdfinityOnlineList()
        {
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Formats a pattern from the string resource table with page * limit and total. With page
        /// 2 and limit 50 the first argument is 100. If page or limit is null, the lifted product
        /// is null and that slot prints empty, and a null total prints empty the same way.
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
        /// items is backed by the field _data and holds the payload unparsed.
        /// </summary>
        public string items { get => _data; set => _data = value; }
        #endregion
    }
}
