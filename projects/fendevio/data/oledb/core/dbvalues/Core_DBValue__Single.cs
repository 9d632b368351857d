/*
 * Reusable Single holder with a separate null flag. SetSingle stores the value and clears the
 * flag, Reset returns to null with 0, and GetValue boxes the float or yields DBNull.Value.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__Single : Core_DBValue
    {
        public Core_DBValue__Single()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public Single GetSingle()
        {
            // Reads 0 while null, so check IsDBNull to tell a null from a stored zero.
            return this.m_Value;
        }
        public void SetSingle(Single value)
        {
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.Single;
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

            // For example, SetSingle(0.5f) makes this return a boxed 0.5f; after Reset it returns
            // DBNull.Value.
            return this.m_Value;
        }

        private Single m_Value;
        private bool m_IsNull;
    }
}
