// Stand-in for the LumenWorks CSV reader, written from its caller in this project (not the original library).
using System;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// Which field values have their surrounding white space removed.
    /// </summary>
    [Flags]
    public enum ValueTrimmingOptions
    {
        None = 0,
        UnquotedOnly = 1,
        QuotedOnly = 2,
        All = UnquotedOnly | QuotedOnly
    }
}
