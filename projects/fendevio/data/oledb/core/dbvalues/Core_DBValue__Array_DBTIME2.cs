/*
 * Holds one nullable array of provider tagDBTIME2 structures and gives callers a TimeSpan array
 * converted from it on demand. SetArray stores the provider array and clears any earlier
 * conversion. GetValue converts once, caches the result until the next SetArray or Reset, and
 * returns DBNull.Value while the null flag is set. GetArray returns the raw provider array.
 */
using System;

using fendevio.lib.oledb;
using fendevio.lib.structure;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.dbvalues
{
    // ------------------------------------------------------------------------

    internal sealed class Core_DBValue__Array_DBTIME2 : Core_DBValue
    {
        private Array m_ProviderValue;
        private Array m_Value;
        private bool  m_IsNull;

        // --------------------------------------------------------------------

        public Core_DBValue__Array_DBTIME2()
        {
            this.Reset();
        }

        // --------------------------------------------------------------------

        public Array GetArray()
        {
            return m_ProviderValue;
        }

        // --------------------------------------------------------------------

        public void SetArray(Array value)
        {
            // Without this clear, the next GetValue would return the conversion of the previous
            // array.
            m_Value         = null;
            m_ProviderValue = value;
            m_IsNull        = false;
        }

        // --------------------------------------------------------------------

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.Array_DBTIME2;
        }

        // --------------------------------------------------------------------

        public override void Reset()
        {
            m_IsNull        = true;
            m_Value         = null;
            m_ProviderValue = null;
        }

        // --------------------------------------------------------------------

        public override bool IsDBNull()
        {
            return m_IsNull;
        }

        // --------------------------------------------------------------------

        public override object GetValue()
        {
            if(m_IsNull)
                return DBNull.Value;

            // After SetArray(null) there is nothing to convert, so this returns null.
            if(m_Value == null && m_ProviderValue != null)
            {
                // The TimeSpan result is laid out like the provider array. Each element is written
                // back at the same index point it was read from.
                Array result = ArrayUtils.CloneArrayStructure(m_ProviderValue, Structure_TypeCache.TypeOf__System_TimeSpan);

                var iterator = new DimensionIterator(m_ProviderValue);

                if(iterator.Ok)
                {
                    // The point is read once, so each Next call must advance this same index array
                    // in place.
                    int[] point = iterator.Point;

                    do
                    {
                        // A null or wrong-type element throws here. Because m_Value is assigned
                        // only after the loop, a failed conversion leaves no cache and the next
                        // call retries.
                        var providerElement = (tagDBTIME2)m_ProviderValue.GetValue(point);

                        result.SetValue(providerElement.ToTimeSpan(), point);
                    }
                    while(iterator.Next());
                }

                m_Value = result;
            }

            return m_Value;
        }
    }
}
