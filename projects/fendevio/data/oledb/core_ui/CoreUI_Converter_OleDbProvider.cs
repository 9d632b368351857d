/*
 * Builds the drop-down suggestions for an OLE DB provider name by reading the root enumerator and
 * keeping only rows whose source type is one of the two data-source kinds. The distinct names are
 * cached for each converter instance. The list is built on the first GetStandardValues call and
 * reused after that. Users may still type a name that is not listed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;

namespace fendevio.data.oledb.core_ui
{
//=========================================================================
internal sealed class CoreUI_Converter_OleDbProvider : StringConverter
{
    // OLE DB source types: tabular and multidimensional data providers.
    private const int c_DBSOURCETYPE_DATASOURCE_TDP = 1;
    private const int c_DBSOURCETYPE_DATASOURCE_MDP = 3;

    public CoreUI_Converter_OleDbProvider()
    {
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        return  true;

    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        return  false;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        if (m_standardValues == null)
        {
            List<string>  standardValues = new List<string>();

            // The using block disposes the reader even if reading throws. In that case nothing is
            // cached and the next call tries again.
            using (OleDbDataReader  rdr = OleDbEnumerator.GetRootEnumerator())
            {
                int ord_sources_name = rdr.GetOrdinal(OleDbEnumeratorColumnNames.Root.SOURCES_NAME);
                int ord_sources_type = rdr.GetOrdinal(OleDbEnumeratorColumnNames.Root.SOURCES_TYPE);

                while (rdr.Read())
                {
                    int     sources_type = rdr.GetInt32(ord_sources_type);

                    if (sources_type == c_DBSOURCETYPE_DATASOURCE_TDP  ||
                        sources_type == c_DBSOURCETYPE_DATASOURCE_MDP)
                    {
                        string  sources_name = rdr.GetString(ord_sources_name);

                        // Duplicates are dropped with a case-sensitive linear search, so a name
                        // reported twice is listed once, at its first position.
                        if (standardValues.IndexOf(sources_name) < 0)
                        {
                            standardValues.Add(sources_name);
                        }
                    }
                }
            }

            // Two threads may build the list at the same time. Only the first to publish is kept
            // and the other's list is discarded, so every caller gets back the same collection.
            Interlocked.CompareExchange(ref m_standardValues, new TypeConverter.StandardValuesCollection(standardValues), null);
        }

        return m_standardValues;
    }

    public static readonly Attribute AttributeInstance =
        new TypeConverterAttribute(typeof(CoreUI_Converter_OleDbProvider));

    private TypeConverter.StandardValuesCollection m_standardValues;
}
//-------------------------------------------------------------------------
}//namespace
