/*
 * Builds the ReservedWords table by merging the provider's keyword list with a built-in standard
 * list into one column. The merge walks both lists together using a case-insensitive ordinal
 * comparison. It writes the smaller word and advances its side, and writes a word equal on both
 * sides once, in the provider's spelling. The two tail loops then copy whatever is left.
 */
using fendevio.data.oledb.structure;
using System;
using System.Data;

namespace fendevio.data.oledb.core.schema.std.builders
{
	static class Schema_Std__Builder__ReservedWords
	{
		//
		// Sources: MyGeneration, SQL Server
		//
		public static DataTable build(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, Schema_Std__Descr MetaDataCollectionDescr, Object[] restrictionValues)
		{
			Core_KeywordList keywordList = coreConnection.Dangerous__GetKeywords(ownerConnection);
			//
			DataTable dt = new DataTable(MetaDataCollectionDescr.Name);
			DataColumn dc_ReservedWord = dt.Columns.Add(Schema_Std__Names.ReservedWords.Columns.ReservedWord, Structure_TypeCache.TypeOf__System_String);
			//
			String[] keywords__std = Core_StdOleDbKeywords.Items;
			//
			int i_nativeKeywords = 0;
			int iEnd_nativeKeywords = keywordList.Count;
			int i__keywords__std = 0;
			int iEnd__keywords__std = keywords__std.Length;
			while(i_nativeKeywords != iEnd_nativeKeywords && i__keywords__std != iEnd__keywords__std)
			{
				DataRow r = dt.NewRow();
				String keyword = keywordList[i_nativeKeywords];
				String keyword__std = keywords__std[i__keywords__std];
				// Duplicates are removed only if both lists are sorted in this same order. For
				// example, with provider {ABS, ZONE} and standard {abs, BY}, ABS matches abs and
				// is written as ABS. ZONE compares greater than BY, so BY is written next, and the
				// provider tail loop then adds ZONE.
				int compareRes = StringComparer.OrdinalIgnoreCase.Compare(keyword, keyword__std);
				if(compareRes == 0) { i_nativeKeywords++; i__keywords__std++; }
				else if(compareRes < 0) { i_nativeKeywords++; }
				else { i__keywords__std++; keyword = keyword__std; }
				r[dc_ReservedWord] = keyword;
				dt.Rows.Add(r);
			}
			// Only one of the two tail loops can find words left, because the merge loop stops as
			// soon as either list is exhausted.
			for(; i_nativeKeywords != iEnd_nativeKeywords; i_nativeKeywords++)
			{
				DataRow r = dt.NewRow();
				String keyword = keywordList[i_nativeKeywords];
				r[dc_ReservedWord] = keyword;
				dt.Rows.Add(r);
			}
			for(; i__keywords__std != iEnd__keywords__std; i__keywords__std++)
			{
				DataRow r = dt.NewRow();
				String keyword = keywords__std[i__keywords__std];
				r[dc_ReservedWord] = keyword;
				dt.Rows.Add(r);
			}
			return dt;
		}
	}
}
