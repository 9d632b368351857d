/*
 * Represents the provider's database. It exposes one ProfitSchema, created on the first read of
 * Schemas and linked back to this database, so the schema can reach DataProvider and its
 * connection string.
 */
using System.Collections.Generic;
using galvotor.Library.DataProviders;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
class DataProviderDatabase : IDataProviderDatabase
{
    #region IDataProviderDatabase Members

    IEnumerable<IDataProviderSchema> dp_Schemas;

    public IEnumerable<IDataProviderSchema> Schemas
    {
        get
        {
            // The default schema is built only when nothing has been assigned. Setting Schemas to
            // null makes the next read create a fresh default schema.
            if (dp_Schemas == null)
                dp_Schemas = new List<IDataProviderSchema>()
                {
                    new ProfitSchema()
                    {
                        Database = this
                    }
                };

            return dp_Schemas;
        }
        set
        {
            dp_Schemas = value;
        }
    }

    public IDataProvider DataProvider { get; set; }
    public string TechnicalName
    {
        get
        {
            return Name;
        }
    }

    #endregion

    #region IDataProviderObject Members

    public string Name { get; set; }

    #endregion
}
}
