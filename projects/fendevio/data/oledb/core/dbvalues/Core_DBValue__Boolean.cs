/*
 * Reusable bool holder with a separate null flag. SetBoolean stores the value and clears the flag,
 * Reset returns to null with false, and GetValue boxes the bool or yields DBNull.Value.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__Boolean : Core_DBValue
    {
        public Core_DBValue__Boolean()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public bool GetBoolean()
        {
            // Reads false while null, so use IsDBNull to tell a null from a stored false.
            return this.m_Value;
        }
        public void SetBoolean(bool value)
        {
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.Boolean;
        }
        public override void Reset()
        {
            this.m_IsNull = true;
            this.m_Value = false;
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

            // For example, after SetBoolean(true) this returns a boxed true; after Reset it
            // returns DBNull.Value.
            return this.m_Value;
        }

        private bool m_Value;
        private bool m_IsNull;
    }
}
