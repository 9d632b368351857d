namespace galvotor.Library.DataProviders.CashWin.Objects
{
    /// <summary>
    /// How the bytes of a field are read; set from the query's type name (see CashQueryField).
    /// </summary>
    public enum CashFieldTypeEnum
    {
        CashString,
        CashYear,
        CashDate,
        CashInteger,
        CashDecimal,
        CashHexString,
        RecordValue,
        RecordBufferHexString,
        RecordStartLong,
        RecordSizeLong
    }
}
