/*
 * Lists the metadata collections the connection knows, one row per collection with its name,
 * restriction count and identifier-part count. The only restriction applied is the first value,
 * which TestRestrictionValue compares against each collection name. Collections that fail the test
 * are skipped.
 */
using System;
using System.Data;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.schema.std.builders
{
	static class Schema_Std__Builder__MetaDataCollections
	{
		//
		// Sources: MyGeneration, SQL Server
		//
		public static DataTable build(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, Schema_Std__Descr MetaDataCollectionDescr, Object[] restrictionValues)
		{
			// The collection list comes from the connection, so the rows follow that list's order.
			Core_MetaDataCollectionList metaDataCollectionList = coreConnection.Dangerous__GetMetaDataCollections(ownerConnection);
			//
			DataTable dt = new DataTable(MetaDataCollectionDescr.Name);
			DataColumnCollection dtColumns = dt.Columns;
			DataColumn dc_CollectionName = dtColumns.Add(Schema_Std__Names.MetaDataCollections.Columns.CollectionName, Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_NumberOfRestrictions = dtColumns.Add(Schema_Std__Names.MetaDataCollections.Columns.NumberOfRestrictions, Structure_TypeCache.TypeOf__System_Int32);
			DataColumn dc_NumberOfIdentifierParts = dtColumns.Add(Schema_Std__Names.MetaDataCollections.Columns.NumberOfIdentifierParts, Structure_TypeCache.TypeOf__System_Int32);
			//
			Object restrictionValue_CollectionName = Structure_ArrayUtils.Safe__GetItem(restrictionValues, 0);
			{
				for(int i = 0, iEnd = metaDataCollectionList.Count; i != iEnd; i++)
				{
					// Each descriptor supplies all three output values; the restriction test only
					// decides whether its row is added.
					Schema_Std__Descr mdc = metaDataCollectionList[i];
					//
					if(Schema_Std__Utils.TestRestrictionValue(Schema_Std__Names.MetaDataCollections.Name, Schema_Std__Names.MetaDataCollections.Columns.CollectionName, mdc.Name, restrictionValue_CollectionName))
					{
						DataRow r = dt.NewRow();
						r[dc_CollectionName] = mdc.Name;
						r[dc_NumberOfRestrictions] = mdc.NumberOfRestrictions;
						r[dc_NumberOfIdentifierParts] = mdc.NumberOfIdentifierParts;
						dt.Rows.Add(r);
					}
				}
			}
			return dt;
		}
	}
}
