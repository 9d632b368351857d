/*
 * Holder of a tagDBDATE struct with a separate null flag. The typed getter returns the raw struct,
 * while GetValue converts it to a DateTime or yields DBNull.Value when null. Reset restores null
 * and the struct's Empty value.
 */
using System;

using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__DBDATE : Core_DBValue
    {
        public Core_DBValue__DBDATE()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public tagDBDATE GetDBDate()
        {
            // Returns the raw struct even while null; that is tagDBDATE.Empty after Reset.
            return this.m_Value;
        }
        public void SetDBDate(tagDBDATE value)
        {
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.DBDATE;
        }
        public override void Reset()
        {
            this.m_IsNull = true;
            this.m_Value = fendevio.lib.oledb.tagDBDATE.Empty;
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

            // The conversion runs on every call and returns ToDateTime's result, not the struct;
            // callers wanting the raw fields use GetDBDate.
            return this.m_Value.ToDateTime();
        }

        private tagDBDATE m_Value;
        private bool m_IsNull;
    }
}
