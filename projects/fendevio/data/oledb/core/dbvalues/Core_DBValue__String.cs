/*
 * Reusable string holder with a separate null flag. SetString stores the value and clears the
 * flag, Reset returns to null, and GetValue gives the string or DBNull.Value.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__String : Core_DBValue
    {
        public Core_DBValue__String()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public string GetString()
        {
            // Returns the stored reference, which is null after Reset.
            return this.m_Value;
        }
        public void SetString(string value)
        {
            // SetString(null) still clears the flag, so GetValue then returns null rather than
            // DBNull.Value.
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.String;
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

        private string m_Value;
        private bool m_IsNull;
    }
}
