namespace galvotor.Library.DataProviders.OData
{
    /// <summary>
    /// Names and separators of the OData query options. The option keys carry no '$': the query
    /// string starts with "?$" and joins options with "&amp;$", e.g. "Products?$top=10&amp;$skip=20".
    /// Parsing trims the first '$' and turns each "&amp;$" into the '?' it splits on.
    /// </summary>
    public static class Constants
    {
        public const string SYSTEM_QUERY_SKIP = "skip";
        public const string SYSTEM_QUERY_TOP = "top";
        public const string SYSTEM_QUERY_SELECT = "select";
        public const string SYSTEM_QUERY_EXPAND = "expand";
        public const string SYSTEM_QUERY_ORDERBY = "orderby";
        public const string SYSTEM_QUERY_FORMAT = "format";
        public const string SYSTEM_QUERY_SEARCH = "search";
        public const string SYSTEM_QUERY_FILTER = "filter";
        /// <summary>Query option "$no_paging=true|false", which overrides the PagingNotSupported setting.</summary>
        public const string QUERY_NOPAGING = "no_paging";

        /// <summary>Before the first option of the query string.</summary>
        public const string RESERVED_NAMEVALUESEPERATOR = "?$";
        /// <summary>Between two options of the query string.</summary>
        public const string RESERVED_LISTSEPERATOR = "&$";
        /// <summary>The separator the options are split on while parsing.</summary>
        public const string SELECT_ALL_KEY = "?";
        /// <summary>A $select entry that stands for all columns.</summary>
        public const string SELECT_ALL_VALUE = "ALL";
        public const string RESERVED_ASTERISK = "*";
    }
}
