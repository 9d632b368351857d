/*
 * Reusable Int32 holder with a separate null flag. SetInt32 stores the value and clears the flag,
 * Reset returns to null with 0, and GetValue boxes the value or yields DBNull.Value.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__Int32 : Core_DBValue
    {
        public Core_DBValue__Int32()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public Int32 GetInt32()
        {
            // Reads 0 while null, so check IsDBNull to tell a null from a stored zero.
            return this.m_Value;
        }
        public void SetInt32(Int32 value)
        {
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.Int32;
        }
        public override void Reset()
        {
            this.m_IsNull = true;
            this.m_Value = 0;
        }
        public override bool IsDBNull()
        {
            return this.m_IsNull;
        }
        public override object GetValue()
        {
            if (this.m_IsNull)
            {
                return System.DBNull.Value;
            }

            // For example, SetInt32(5) makes this return a boxed 5; after Reset it returns
            // DBNull.Value.
            return this.m_Value;
        }

        private Int32 m_Value;
        private bool m_IsNull;
    }
}
