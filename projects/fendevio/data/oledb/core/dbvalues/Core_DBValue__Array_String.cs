/*
 * Mutable holder of a System.Array tagged Array_String, with a separate null flag. SetArray stores
 * the value and clears the flag, Reset restores null, and GetValue returns DBNull.Value while
 * null.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__Array_String : Core_DBValue
    {
        public Core_DBValue__Array_String()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public System.Array GetArray()
        {
            // Returns the raw field even while null, which is null after Reset.
            return this.m_Value;
        }
        public void SetArray(System.Array value)
        {
            // Stores the reference as given, so later changes to that array show through. Passing
            // null still clears the flag, and GetValue then returns null.
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.Array_String;
        }
        public override void Reset()
        {
            this.m_IsNull = true;
            this.m_Value = null;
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

            return this.m_Value;
        }

        private System.Array m_Value;
        private bool m_IsNull;
    }
}
