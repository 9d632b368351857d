/*
 * Holds one nullable array for the OLE DB value layer and reports it under the Array_Byte type ID.
 * The array is stored and returned unchanged, and DB null is tracked by a separate flag rather
 * than by a null reference.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    // ------------------------------------------------------------------------

    internal sealed class Core_DBValue__Array_Byte : Core_DBValue
    {
        private Array m_Value;
        /// <summary>
        /// Set by the constructor and by Reset, and cleared by every SetArray call, including one
        /// that passes null.
        /// </summary>
        private bool  m_IsNull;

        // --------------------------------------------------------------------

        public Core_DBValue__Array_Byte()
        {
            // A fresh instance reads as DB null until SetArray is called.
            this.Reset();
        }

        // --------------------------------------------------------------------

        public Array GetArray()
        {
            return m_Value;
        }

        // --------------------------------------------------------------------

        public void SetArray(Array value)
        {
            m_Value  = value;
            m_IsNull = false;
        }

        // --------------------------------------------------------------------

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.Array_Byte;
        }

        // --------------------------------------------------------------------

        public override void Reset()
        {
            m_IsNull = true;
            m_Value  = null;
        }

        // --------------------------------------------------------------------

        public override bool IsDBNull()
        {
            return m_IsNull;
        }

        // --------------------------------------------------------------------

        public override object GetValue()
        {
            // The flag is checked first. After SetArray(null) it is false, so the caller gets null
            // here, not DBNull.Value.
            if(m_IsNull)
                return DBNull.Value;

            return m_Value;
        }
    }
}
