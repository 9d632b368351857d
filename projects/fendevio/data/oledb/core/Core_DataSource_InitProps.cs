/*
 * Loads the provider's descriptions of OLE DB initialization properties and turns parsed
 * connection options into a list of property values sorted by ID. Load, or the
 * Core_DbAdminDataSourcePropDescrs constructor for IDBDataSourceAdmin, fetches the descriptions
 * and keeps one copy sorted by ID and one sorted by name. It rejects descriptions flagged as not
 * supported and descriptions that share an ID. FindByName and FindByID search those copies with
 * the comparers that sorted them. BuildValues maps option names to descriptions, folds unknown
 * names into the extended-properties value, and caches the result per connection string while
 * handing out clones.
 */
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;
using System.Collections.Generic;
using System.Text;

namespace fendevio.data.oledb.core
{
	// These methods exist and are callable only for OleDB format of the initialization properties.
	// These values are used to pack data_source(*)connection_string into ConnectionOptions structure.
	// These methods are not related to OleDbConnectionStringBuilder and ADO.NET.
	sealed class Core_DataSource_InitProps
	{
		/// <summary>
		/// Lists and comparers come in pairs: LowerSearch finds matches only when a list is
		/// searched with the comparer it was sorted by.
		/// </summary>
		Core_PropertyComparer_ByID m_PropertyComparer_ByID;
		Core_PropertyComparer_ByName m_PropertyComparer_ByName;
		List<TDBPropertyInfo> m_PropDescriptions_ByName;
		List<TDBPropertyInfo> m_PropDescriptions_ByID;

		/// <summary>
		/// Built value lists keyed by the full connection string, created with a size of 64 and
		/// guarded by locking the cache object itself.
		/// </summary>
		readonly fendevio.data.oledb.structure.Structure_FixedSizeCache<String, List<TDBProperty>> m_Cache__PropValues
			= new fendevio.data.oledb.structure.Structure_FixedSizeCache<String, List<TDBProperty>>(64);

		private Core_DataSource_InitProps()
		{
			m_PropertyComparer_ByID = null;
			m_PropertyComparer_ByName = null;
			m_PropDescriptions_ByName = null;
			m_PropDescriptions_ByID = null;
		}

		public static Core_DataSource_InitProps Load(ErrSourceID errorSourceID, t_com_call_ctx_std call_ctx, IDBProperties pIDBProperties)
		{
			Core_DataSource_InitProps RetVal = new Core_DataSource_InitProps();

			using (TDBPropIDSet_Buffer pPropIDSet_buffer = TDBPropIDSet_Buffer.Create(StdPropID.DBINITALL))
			{
				using (TDBPropInfoSet_Buffer pPropInfoSet_buffer = TDBPropInfoSet_Buffer.Create(call_ctx, pIDBProperties, pPropIDSet_buffer))
				{
					if (call_ctx.ResultErrorCode.oledb_failed())
					{
						ThrowError.ProviderError(call_ctx, errorSourceID, ErrMessageID.prop_err__failed_to_load_init_prop_info_0);
					}

					// Still in provider order here; this list is sorted by name only at the end of
					// Load, after the ID-sorted copy has been made from it.
					RetVal.m_PropDescriptions_ByName = pPropInfoSet_buffer.GetValues();
				}
			}

			RetVal.m_PropertyComparer_ByID = Core_PropertyComparer_ByID.Instance;
			RetVal.m_PropDescriptions_ByID = new List<TDBPropertyInfo>(RetVal.m_PropDescriptions_ByName);
			RetVal.m_PropDescriptions_ByID.Sort(RetVal.m_PropertyComparer_ByID);

			// make lookups
			for (int i = 0, cnt = RetVal.m_PropDescriptions_ByID.Count; i != cnt; i++)
			{
				TDBPropertyInfo propDescription = RetVal.m_PropDescriptions_ByID[i];

				// Exact equality against NOTSUPPORTED, tested for every entry, including the first
				// one, before the i == 0 skip.
				if (propDescription.flags == DBPROPFLAGS.NOTSUPPORTED)
					ThrowError.InterfaceMethodReturnTheNotSupportedProperty(errorSourceID, "IDBProperties", "GetPropertyInfo", propDescription.name, propDescription.id);

				if (i == 0)
					continue;

				// After sorting by ID, equal IDs sit next to each other, so comparing each entry
				// with its predecessor finds every duplicate; for IDs 5, 7, 7 the check fires at
				// index 2.
				if (RetVal.m_PropDescriptions_ByID[i - 1].id == propDescription.id)
					ThrowError.InterfaceMethodReturnEqualOleDbPropertyIDs(errorSourceID, "IDBProperties", "GetPropertyInfo", propDescription.id);
			}

			RetVal.m_PropertyComparer_ByName = new Core_PropertyComparer_ByName();
			RetVal.m_PropDescriptions_ByName.Sort(RetVal.m_PropertyComparer_ByName);

			return RetVal;
		}

		// search
		#region Search

		public TDBPropertyInfo FindByName(String name)
		{
			// Gives null when no description has this name; Helper__BuildValues then treats the
			// option as an extended property.
			SearchResult<int> lowerSearch_result = LowerSearch.Exec(m_PropDescriptions_ByName, name, m_PropertyComparer_ByName);

			if (!lowerSearch_result.result)
				return null;

			return m_PropDescriptions_ByName[lowerSearch_result.position];
		}

		public TDBPropertyInfo FindByID(TDBPropertyID propID)
		{
			SearchResult<int> lowerSearch_result = LowerSearch.Exec(m_PropDescriptions_ByID, propID, m_PropertyComparer_ByID);

			if (!lowerSearch_result.result)
				return null;

			return m_PropDescriptions_ByID[lowerSearch_result.position];
		}

		#endregion

		/// <summary>
		/// Looks up under the lock and builds outside it, so a slow conversion does not block other
		/// callers. It checks again before adding, and if another thread stored a list for the same
		/// string in the meantime, that list wins and this one is dropped. Every exit returns a
		/// clone, so callers can change values without touching the cache.
		/// </summary>
		public List<TDBProperty> BuildValues(ErrSourceID errorSourceID, Core_ConnectionOptions connectionOptions)
		{
			List<TDBProperty> RetVal = null;

			lock (m_Cache__PropValues)
			{
				if (m_Cache__PropValues.TryGetValue(connectionOptions.ConnectionString, out RetVal))
				{
					return Helper__CloneValues(RetVal);
				}
			}

			List<TDBProperty> retVal2 = Helper__BuildValues(errorSourceID, connectionOptions);

			lock (m_Cache__PropValues)
			{
				if (m_Cache__PropValues.TryGetValue(connectionOptions.ConnectionString, out RetVal))
				{
					return Helper__CloneValues(RetVal);
				}

				m_Cache__PropValues.Add(connectionOptions.ConnectionString, retVal2);
			}

			return Helper__CloneValues(retVal2);
		}

		List<TDBProperty> Helper__BuildValues(ErrSourceID errorSourceID, Core_ConnectionOptions connectionOptions)
		{
			List<TDBProperty> RetVal = new List<TDBProperty>();

			ParameterList extProps = null;
			TDBProperty extProp_property = null;


			// Names the provider describes become typed values with no status or options; any
			// other name is kept in extProps as a name/value pair.
			for (int i = 0, cnt = connectionOptions.GetProviderPropertyCount(); i != cnt; i++)
			{
				Core_ConnectionOptions.tagPropertyData provider_property = connectionOptions.GetProviderProperty(i);

				TDBPropertyInfo propInfo = FindByName(provider_property.name);

				if (propInfo != null)
				{
					TDBProperty property = new TDBProperty();



					property.id = propInfo.id;
					property.value = Core_PropertyValueConverter.ConvertToRequiredType(errorSourceID, propInfo, provider_property.value);
					property.status = DBPROPSTATUS.None;
					property.options = DBPROPOPTIONS.None;

					RetVal.Add(property);

					// Remembered so that unknown names can be merged into an explicitly given
					// extended-properties value.
					if (property.id == Core_OleDbPropID.Init.ExtPropID)
					{
						extProp_property = property;
					}
				}
				else
				{
					if (extProps == null)
						extProps = new ParameterList();

					extProps.AddNew(provider_property.name, provider_property.value);
				}
			}

			if (extProps != null)
			{
				// With no explicit value, one is created from the unknown pairs only if the
				// provider describes that ID; otherwise the unknown pairs are dropped.
				if (extProp_property == null)
				{
					TDBPropertyInfo extProp_info = FindByID(Core_OleDbPropID.Init.ExtPropID);

					if (extProp_info != null)
					{
						extProp_property = new TDBProperty();

						extProp_property.id = Core_OleDbPropID.Init.ExtPropID;
						extProp_property.value = extProps.CreateText();
						extProp_property.status = DBPROPSTATUS.None;
						extProp_property.options = DBPROPOPTIONS.None;

						RetVal.Add(extProp_property);
					}
				}
				else
				{
					// The unknown pairs come first, and the explicit text follows after ";" only
					// when it is non-empty.
					StringBuilder stringBuilder = new StringBuilder();

					extProps.CreateText(stringBuilder);

					if (extProp_property.value != null)
					{
						String ext_props = extProp_property.value.ToString();

						if (ext_props.Length > 0)
						{
							stringBuilder.Append(";");
							stringBuilder.Append(ext_props);
						}
					}

					extProp_property.value = stringBuilder.ToString();
				}
			}

			// Sorted by ID no matter what order the options had in the connection string.
			RetVal.Sort(Core_PropertyComparer_ByID.Instance);

			return RetVal;
		}

		static List<TDBProperty> Helper__CloneValues(List<TDBProperty> Source)
		{
			List<TDBProperty> RetVal = new List<TDBProperty>(Source.Count);

			for (int i = 0, cnt = Source.Count; i != cnt; i++)
			{
				TDBProperty propValue = Source[i].Clone();

				RetVal.Add(propValue);
			}

			return RetVal;
		}
	}

	struct Core_DbAdminDataSourcePropDescrs
	{
		public readonly List<TDBPropertyInfo> m_PropDescriptions_ByName;
		public readonly List<TDBPropertyInfo> m_PropDescriptions_ByID;
		public readonly Core_PropertyComparer_ByName m_PropertyComparer_ByName;
		public readonly Core_PropertyComparer_ByID m_PropertyComparer_ByID;

		/// <summary>
		/// Same steps as Load, but the descriptions come from IDBDataSourceAdmin with no ID set,
		/// and errors name GetCreationProperties.
		/// </summary>
		public Core_DbAdminDataSourcePropDescrs(ErrSourceID errorSourceID, t_com_call_ctx_std call_ctx, IDBDataSourceAdmin pIDBDataSourceAdmin)
		{
			using (TDBPropInfoSet_Buffer pPropInfoSet_buffer = TDBPropInfoSet_Buffer.Create(call_ctx, pIDBDataSourceAdmin, null))
			{
				if (call_ctx.ResultErrorCode.oledb_failed())
				{
					ThrowError.ProviderError(call_ctx, errorSourceID, ErrMessageID.prop_err__failed_to_load_init_and_create_prop_info_0);
				}

				m_PropDescriptions_ByName = pPropInfoSet_buffer.GetValues();
			}

			m_PropertyComparer_ByID = Core_PropertyComparer_ByID.Instance;
			m_PropDescriptions_ByID = new List<TDBPropertyInfo>(m_PropDescriptions_ByName);
			m_PropDescriptions_ByID.Sort(m_PropertyComparer_ByID);

			// make lookups
			for (int i = 0, cnt = m_PropDescriptions_ByID.Count; i != cnt; i++)
			{
				TDBPropertyInfo propDescription = m_PropDescriptions_ByID[i];

				if (propDescription.flags == DBPROPFLAGS.NOTSUPPORTED)
					ThrowError.InterfaceMethodReturnTheNotSupportedProperty(errorSourceID, "IDBDataSourceAdmin", "GetCreationProperties", propDescription.name, propDescription.id);

				if (i == 0)
					continue;

				if (m_PropDescriptions_ByID[i - 1].id == propDescription.id)
					ThrowError.InterfaceMethodReturnEqualOleDbPropertyIDs(errorSourceID, "IDBDataSourceAdmin", "GetCreationProperties", propDescription.id);
			}

			m_PropertyComparer_ByName = new Core_PropertyComparer_ByName();
			// readonly fixes only the list reference, so sorting in place is allowed; as in Load,
			// this list keeps provider order until this sort.
			m_PropDescriptions_ByName.Sort(m_PropertyComparer_ByName);
		}
	}
}
