/*
 * Holds a fixed description of one OLE DB schema rowset: its schema GUID, its name and an optional
 * array of restriction descriptors.
 */
using fendevio.lib.oledb;
using System;
using System.Data;

namespace fendevio.data.oledb.core.schema.oledb
{
	sealed class Schema_OleDb__Descr
	{
		readonly Guid				m_ID;
		readonly String				m_Name;
		readonly Schema_OleDb__RestrictionDescr[] m_Restrictions;
		//
		public Schema_OleDb__Descr(Guid ID, String Name)
		{
			m_ID				= ID;
			m_Name				= Name;
			// Without restrictions the array stays null, and GetRestrictionCount then reports 0
			// instead of failing.
			m_Restrictions		= null;
		}
		public Schema_OleDb__Descr(Guid ID, String Name, Schema_OleDb__RestrictionDescr[] Restrictions)
		{
			m_ID				= ID;
			m_Name				= Name;
			m_Restrictions		= Restrictions;
		}
		//
		public DataTable CreateDataTable() { return new DataTable(m_Name); }
		//
		public Guid ID { get { return m_ID; } }
		public String Name { get { return m_Name; } }
		public Schema_OleDb__RestrictionDescr[] Restrictions { get { return m_Restrictions; } }
		//
		public int GetRestrictionCount() { return m_Restrictions != null ? m_Restrictions.Length : 0; }
	}
}
