/*
 * Holder of a tagDBTIMESTAMP struct with a separate null flag. The typed getter returns the raw
 * struct, while GetValue converts it to a DateTime or yields DBNull.Value when null. Reset
 * restores null and the struct's Empty value.
 */
using System;

using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValue__DBTIMESTAMP : Core_DBValue
    {
        public Core_DBValue__DBTIMESTAMP()
        {
            // Calling Reset here makes a new holder start out as DBNull.
            this.Reset();
        }

        public tagDBTIMESTAMP GetDBTimeStamp()
        {
            // Returns the raw struct even while null; that is tagDBTIMESTAMP.Empty after Reset.
            return this.m_Value;
        }
        public void SetDBTimeStamp(tagDBTIMESTAMP value)
        {
            this.m_Value = value;
            this.m_IsNull = false;
        }

        public override Core_DBValueID GetTypeID()
        {
            return Core_DBValueID.DBTIMESTAMP;
        }
        public override void Reset()
        {
            this.m_IsNull = true;
            this.m_Value = fendevio.lib.oledb.tagDBTIMESTAMP.Empty;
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

            // The conversion runs on every call and returns ToDateTime's result rather than the
            // struct; GetDBTimeStamp gives the raw fields.
            return this.m_Value.ToDateTime();
        }

        private tagDBTIMESTAMP m_Value;
        private bool m_IsNull;
    }
}
