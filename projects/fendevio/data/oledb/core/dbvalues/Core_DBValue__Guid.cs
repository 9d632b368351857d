/*
 * Reusable System.Guid holder with a separate null flag. SetGuid stores the value and clears the
 * flag, Reset returns to null, and GetValue boxes the Guid or yields DBNull.Value.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__Guid : Core_DBValue
    {
        public Core_DBValue__Guid()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public System.Guid GetGuid()
        {
            // Returns the reset default while null, so test IsDBNull before trusting the result as
            // data.
            return this.m_Value;
        }
        public void SetGuid(System.Guid value)
        {
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.Guid;
        }
        public override void Reset()
        {
            this.m_IsNull = true;
            this.m_Value = System.Guid.Empty;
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

            // Boxes the stored Guid only after SetGuid; until then, and after each Reset, this
            // returns DBNull.Value.
            return this.m_Value;
        }

        private System.Guid m_Value;
        private bool m_IsNull;
    }
}
