/*
 * Lists each restriction of each known metadata collection, one row per pair with the collection
 * name, restriction name, default value and 1-based position. The first restriction value filters
 * by collection name and the second by restriction name, both through TestRestrictionValue. A
 * collection that fails the first test adds no rows at all.
 */
using fendevio.data.oledb.structure;
using System;
using System.Data;

namespace fendevio.data.oledb.core.schema.std.builders
{
	static class Schema_Std__Builder__Restrictions
	{
		//
		// Sources: MyGeneration, SQL Server
		//
		public static DataTable build(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, Schema_Std__Descr MetaDataCollectionDescr, Object[] restrictionValues)
		{
			Core_MetaDataCollectionList metaDataCollectionList = coreConnection.Dangerous__GetMetaDataCollections(ownerConnection);
			//
			DataTable dt = new DataTable(MetaDataCollectionDescr.Name);
			DataColumnCollection dtColumns = dt.Columns;
			DataColumn dc_CollectionName = dtColumns.Add(Schema_Std__Names.Restrictions.Columns.CollectionName, Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_RestrictionName = dtColumns.Add(Schema_Std__Names.Restrictions.Columns.RestrictionName, Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_RestrictionDefault = dtColumns.Add(Schema_Std__Names.Restrictions.Columns.RestrictionDefault, Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_RestrictionNumber = dtColumns.Add(Schema_Std__Names.Restrictions.Columns.RestrictionNumber, Structure_TypeCache.TypeOf__System_Int32);
			//
			Object restrictionValue_CollectionName = Structure_ArrayUtils.Safe__GetItem(restrictionValues, 0);
			Object restrictionValue_RestrictionName = Structure_ArrayUtils.Safe__GetItem(restrictionValues, 1);
			{
				for(int i = 0, iEnd = metaDataCollectionList.Count; i != iEnd; i++)
				{
					Schema_Std__Descr mdc = metaDataCollectionList[i];
					//
					if(Schema_Std__Utils.TestRestrictionValue(Schema_Std__Names.Restrictions.Name, Schema_Std__Names.Restrictions.Columns.CollectionName, mdc.Name, restrictionValue_CollectionName))
					{
						// The loop runs to NumberOfRestrictions and indexes the Restrictions array
						// with that bound, so the array must hold at least that many entries.
						for(int j = 0, jEnd = mdc.NumberOfRestrictions; j != jEnd; j++)
						{
							if(Schema_Std__Utils.TestRestrictionValue(Schema_Std__Names.Restrictions.Name, Schema_Std__Names.Restrictions.Columns.RestrictionName, mdc.Restrictions[j].Name, restrictionValue_RestrictionName))
							{
								DataRow r = dt.NewRow();
								r[dc_CollectionName] = mdc.Name;
								r[dc_RestrictionName] = mdc.Restrictions[j].Name;
								// The optional default is converted by GetAsDBValue before it is
								// stored in the string column.
								r[dc_RestrictionDefault] = mdc.Restrictions[j].DefaultValue_N.GetAsDBValue();
								// RestrictionNumber is the array index plus one, so the first
								// restriction is numbered 1.
								r[dc_RestrictionNumber] = j + 1;
								dt.Rows.Add(r);
							}
						}
					}
				}
			}
			return dt;
		}
	}
}
