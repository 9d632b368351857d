/*
 * Reads a fixed set of provider-specific OLE DB data source properties through IDBProperties once,
 * and keeps them as read-only snapshots. Each class's Create builds a property-ID set from its
 * static sm_PropIDs array and fetches the values inside a COM call context. It raises the
 * converted error only when the result code is a failure, then checks that the provider answered
 * with exactly those IDs in the same order. Only after that check are values copied into fields by
 * fixed index constants, and the Get2 methods turn missing or unusable values into defaults.
 */
using fendevio.lib.oledb;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using System;
using System.Collections.Generic;

namespace fendevio.data.oledb.core
{
	// predefined attribute values
	// I use these values in read-only mode
	// we cannot modify any of these values
	// I read and remember these values once per connection
	sealed class Core_DataSourceInfo__IBP
	{
		/// <summary>
		/// Kept together with its null flag, so Get2__IBP_NamedParamPrefix can tell an absent
		/// property apart from a present but unusable string.
		/// </summary>
		fendevio.data.oledb.structure.Structure_ValueWithNull<string> m_IBP_NamedParamPrefix;

		fendevio.data.oledb.structure.Structure_ValueWithNull<int> m_IBP_NamedParamRules;

		/// <summary>
		/// Positions in sm_PropIDs; Create reads values by these indexes, so they must change
		/// together with that array's order.
		/// </summary>
		const int c_prop_idx__IBP_NamedParamPrefix = 0;
		const int c_prop_idx__IBP_NamedParamRules = 1;

		private Core_DataSourceInfo__IBP()
		{
		}

		public static Core_DataSourceInfo__IBP Create(OleDbConnection ownerConnection, IComApiProvider comApiProvider, IDBProperties pIDBProperties)
		{
			IList<fendevio.lib.oledb.TDBProperty> values = null;

			using (TDBPropIDSet_Buffer pPropIDSet_buffer = TDBPropIDSet_Buffer.Create(sm_PropIDs))
			{
				using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
				{
					using (TDBPropertySet_Buffer pPropertySet_buffer = TDBPropertySet_Buffer.Create(call_ctx, pIDBProperties, pPropIDSet_buffer))
					{
						// An exception that carries a non-failure code is not raised, and reading
						// continues to the count and ID checks below.
						OleDbException ex = OleDbConnection.Dangerous__ProcessResult(call_ctx, ownerConnection, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_data_source_information_props__by_reason_1);

						if (ex != null && ex.ErrorCode.oledb_failed())
							ex.raise();

						values = pPropertySet_buffer.GetValues();
					}
				}
			}

			// check output
			if (values.Count != sm_PropIDs.Length)
				ThrowBugCheck.ReadPropValues__GetWrongCount(ErrSourceID.Core_DataSourceInfo__IBP, sm_PropIDs.Length, values.Count);

			// The IDs are checked in order because the fields are filled by position; right IDs in
			// another order would put values into the wrong fields.
			for (int i = 0, cnt = values.Count; i != cnt; i++)
			{
				TDBProperty value = values[i];

				if (value.id != sm_PropIDs[i])
					ThrowBugCheck.ReadPropValue__GetValueWithWrongID(ErrSourceID.Core_DataSourceInfo__IBP, sm_PropIDs[i], value.id);
			}

			// transfer to storage
			Core_DataSourceInfo__IBP RetVal = new Core_DataSourceInfo__IBP();

			RetVal.Helper__Initialize__IBP_NamedParamPrefix(values[c_prop_idx__IBP_NamedParamPrefix]);
			RetVal.Helper__Initialize__IBP_NamedParamRules(values[c_prop_idx__IBP_NamedParamRules]);

			return RetVal;
		}

		#region Columns

		/// <summary>
		/// Returns the prefix only when it is usable: a null property, a null or empty string, or a
		/// string with leading or trailing whitespace all give null. For example " @" trims to "@",
		/// which differs from the stored value, so the result is null; "@" is returned as is.
		/// </summary>
		public string Get2__IBP_NamedParamPrefix()
		{
			if (m_IBP_NamedParamPrefix.IsNull)
			{
				return null;
			}
			else
			{
				if (m_IBP_NamedParamPrefix.Value == null)
				{
					return null;
				}
				else
				{
					if (m_IBP_NamedParamPrefix.Value.Length == 0)
					{
						return null;
					}
					else
					{
						if (m_IBP_NamedParamPrefix.Value.Trim() != m_IBP_NamedParamPrefix.Value)
						{
							return null;
						}
						else
						{
							return m_IBP_NamedParamPrefix.Value;
						}
					}
				}
			}
		}

		/// <summary>
		/// A missing property maps to 0, so callers cannot tell an absent property from an explicit
		/// zero.
		/// </summary>
		public int Get2__IBP_NamedParamRules()
		{
			if (m_IBP_NamedParamRules.IsNull)
			{
				return 0;
			}
			else
			{
				return m_IBP_NamedParamRules.Value;
			}
		}

		#endregion

		void Helper__Initialize__IBP_NamedParamPrefix(TDBProperty Property)
		{
			Core_DataSourceInfoHelper.SetValue_Str(Property, "ibp:named_param_prefix", ref m_IBP_NamedParamPrefix);
		}

		void Helper__Initialize__IBP_NamedParamRules(TDBProperty Property)
		{
			Core_DataSourceInfoHelper.SetValue_Int32(Property, "ibp:named_param_rules", ref m_IBP_NamedParamRules);
		}

		/// <summary>
		/// This order fixes the order of the returned values and must match the c_prop_idx
		/// constants.
		/// </summary>
		static readonly TDBPropertyID[] sm_PropIDs = new TDBPropertyID[]
		{
			Core_OleDbPropID.IBP_Init.NamedParamPrefix,
			Core_OleDbPropID.IBP_Init.NamedParamRules
		};
	}

	// I use these values in read-only mode
	// we cannot modify any of these values
	// I read and remember these values once per connection
	sealed class Core_DataSourceInfo__ISC
	{
		/// <summary>
		/// Only the database dialect keeps a null flag, and Get2__IB_DatabaseDialect reports 1 when
		/// it is null; the other three values are stored as plain values.
		/// </summary>
		fendevio.data.oledb.structure.Structure_ValueWithNull<int> m_IB_DatabaseDialect;

		int m_IB_ConnectionDialect;
		string m_IB_DatabaseOdsVersion;
		int m_IB_DatabasePageSize;

		const int c_prop_idx__IB_DatabaseDialect = 0;
		const int c_prop_idx__IB_ConnectionDialect = 1;
		const int c_prop_idx__IB_DatabaseOdsVersion = 2;
		const int c_prop_idx__IB_DatabasePageSize = 3;

		private Core_DataSourceInfo__ISC()
		{
		}

		/// <summary>
		/// Same read-and-verify sequence as Core_DataSourceInfo__IBP.Create, over four IDs, with
		/// its own error source for count and ID mismatches.
		/// </summary>
		public static Core_DataSourceInfo__ISC Create(OleDbConnection ownerConnection, IComApiProvider comApiProvider, IDBProperties pIDBProperties)
		{
			IList<fendevio.lib.oledb.TDBProperty> values = null;

			using (TDBPropIDSet_Buffer pPropIDSet_buffer = TDBPropIDSet_Buffer.Create(sm_PropIDs))
			{
				using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
				{
					using (TDBPropertySet_Buffer pPropertySet_buffer = TDBPropertySet_Buffer.Create(call_ctx, pIDBProperties, pPropIDSet_buffer))
					{
						OleDbException ex = OleDbConnection.Dangerous__ProcessResult(call_ctx, ownerConnection, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_data_source_information_props__by_reason_1);

						if (ex != null && ex.ErrorCode.oledb_failed())
							ex.raise();

						values = pPropertySet_buffer.GetValues();
					}
				}
			}

			// check output
			if (values.Count != sm_PropIDs.Length)
				ThrowBugCheck.ReadPropValues__GetWrongCount(ErrSourceID.Core_DataSourceInfo__ISC, sm_PropIDs.Length, values.Count);

			for (int i = 0, cnt = values.Count; i != cnt; i++)
			{
				TDBProperty value = values[i];

				if (value.id != sm_PropIDs[i])
					ThrowBugCheck.ReadPropValue__GetValueWithWrongID(ErrSourceID.Core_DataSourceInfo__ISC, sm_PropIDs[i], value.id);
			}

			// transfer to storage
			Core_DataSourceInfo__ISC RetVal = new Core_DataSourceInfo__ISC();

			RetVal.Helper__Initialize__IB_DatabaseDialect(values[c_prop_idx__IB_DatabaseDialect]);
			RetVal.Helper__Initialize__IB_ConnectionDialect(values[c_prop_idx__IB_ConnectionDialect]);
			RetVal.Helper__Initialize__IB_DatabaseOdsVersion(values[c_prop_idx__IB_DatabaseOdsVersion]);
			RetVal.Helper__Initialize__IB_DatabasePageSize(values[c_prop_idx__IB_DatabasePageSize]);

			return RetVal;
		}

		#region Columns

		/// <summary>
		/// A null dialect falls back to 1; any value the provider supplies, including 0, is
		/// returned unchanged.
		/// </summary>
		public int Get2__IB_DatabaseDialect()
		{
			if (m_IB_DatabaseDialect.IsNull)
				return 1;
			else
				return m_IB_DatabaseDialect.Value;
		}

		public int Get2__IB_ConnectionDialect()
		{
			return m_IB_ConnectionDialect;
		}

		public string Get2__IB_DatabaseOdsVersion()
		{
			return m_IB_DatabaseOdsVersion;
		}

		public int Get2__IB_DatabasePageSize()
		{
			return m_IB_DatabasePageSize;
		}

		#endregion

		void Helper__Initialize__IB_DatabaseDialect(TDBProperty Property)
		{
			Core_DataSourceInfoHelper.SetReqValue_Int32_N(Property, "ibp:IB Database Dialect", ref m_IB_DatabaseDialect);
		}

		void Helper__Initialize__IB_ConnectionDialect(TDBProperty Property)
		{
			Core_DataSourceInfoHelper.SetReqValue_Int32(Property, "ibp:IB Connection Dialect", ref m_IB_ConnectionDialect);
		}

		void Helper__Initialize__IB_DatabaseOdsVersion(TDBProperty Property)
		{
			Core_DataSourceInfoHelper.SetReqValue_Str(Property, "ibp:IB Database ODS Version", ref m_IB_DatabaseOdsVersion);
		}

		void Helper__Initialize__IB_DatabasePageSize(TDBProperty Property)
		{
			Core_DataSourceInfoHelper.SetReqValue_Int32(Property, "ibp:IB Database Page Size", ref m_IB_DatabasePageSize);
		}

		/// <summary>
		/// The four IDs in this order correspond to the c_prop_idx constants 0 to 3; reordering
		/// either one alone swaps fields.
		/// </summary>
		static readonly TDBPropertyID[] sm_PropIDs = new TDBPropertyID[]
		{
			Core_OleDbPropID.IBP_Info.IB_DatabaseDialect,
			Core_OleDbPropID.IBP_Info.IB_ConnectionDialect,
			Core_OleDbPropID.IBP_Info.IB_DatabaseOdsVersion,
			Core_OleDbPropID.IBP_Info.IB_DatabasePageSize,
		};
	}
}
