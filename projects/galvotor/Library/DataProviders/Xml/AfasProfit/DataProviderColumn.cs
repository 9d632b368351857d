/*
 * Holds column metadata for the AFAS Profit XML provider: name, CLR type, position and owning
 * table or view, with TechnicalName always returning Name.
 */
using System;
using galvotor.Library.DataProviders;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
class DataProviderColumn : IDataProviderColumn
{
    #region IDataProviderColumn Members

    public string Name { get; set; }
    public Type DataType { get; set; }
    public int Ordinal { get; set; }
    public IDataProviderTableOrView ParentColumnHolder { get; set; }
    public string TechnicalName
    {
        get
        {
            return Name;
        }
    }

    #endregion
}
}
