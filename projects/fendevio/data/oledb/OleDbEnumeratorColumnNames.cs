/*
 * Holds, as string constants, the column names of the rowset returned by the OLE DB root
 * enumerator, so code reading that rowset can look up its columns by name rather than by position.
 */
namespace fendevio.data.oledb
{
public static class OleDbEnumeratorColumnNames
{
    #region##2016_08_02_v3__dev


    //https://msdn.microsoft.com/en-us/library/ms230479(v=vs.100).aspx
    public static class Root
    {
        public static readonly string SOURCES_NAME = "SOURCES_NAME";

        public static readonly string SOURCES_PARSENAME = "SOURCES_PARSENAME";

        public static readonly string SOURCES_DESCRIPTION = "SOURCES_DESCRIPTION";

        public static readonly string SOURCES_TYPE = "SOURCES_TYPE";

        public static readonly string SOURCES_ISPARENT = "SOURCES_ISPARENT";

        public static readonly string SOURCES_CLSID = "SOURCES_CLSID";
    }//..

    #endregion//##2016_08_02_v3__dev
}
}
