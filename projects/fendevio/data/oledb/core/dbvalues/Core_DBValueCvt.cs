namespace fendevio.data.oledb.core.dbvalues
{
    /// <summary>
    /// Common base of the value converters; a holder casts it to the Core_DBValueCvt_to_X interface
    /// of the wanted result type.
    /// </summary>
    interface Core_DBValueCvt
    {
    }
}
