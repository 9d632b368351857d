/*
 * Builds the sorted list of metadata collections a connection offers: five standard collections,
 * plus each listed OLE DB schema that the provider's support list reports. Entries are kept in
 * ordinal, case-sensitive order of Name, which lets Find look up a collection by exact name
 * through LowerSearch. For each OLE DB schema, the provider's restriction bitmask decides which
 * restrictions the new descriptor exposes.
 */
using System;
using System.Collections.Generic;

using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;

using fendevio.data.oledb.core.schema.std;
using fendevio.data.oledb.core.schema.std.builders;
using fendevio.data.oledb.core.schema.oledb;

namespace fendevio.data.oledb.core
{
sealed class Core_MetaDataCollectionList
{
 readonly List< Schema_Std__Descr > m_Items;
 
 Core_MetaDataCollectionList()
 {
	m_Items=new List< Schema_Std__Descr >();
 }
 
 public static Core_MetaDataCollectionList Create( Core_OleDbSchemaSupportList OleDbSchemaSupports )
 {
	Core_MetaDataCollectionList
	result;
	
	result=new Core_MetaDataCollectionList();
	
	// The five standard collections are added regardless of provider support.
	result.Helper__Add( Schema_Std__Descrs.MetaDataCollections );
	result.Helper__Add( Schema_Std__Descrs.Restrictions );
	result.Helper__Add( Schema_Std__Descrs.ReservedWords );
	result.Helper__Add( Schema_Std__Descrs.DataTypes );
	result.Helper__Add( Schema_Std__Descrs.DataSourceInformation );
	
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Catalogs, OleDbMetaDataCollectionNames.Catalogs );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Character_Sets, OleDbMetaDataCollectionNames.CharacterSets );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Collations, OleDbMetaDataCollectionNames.Collations );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Tables, OleDbMetaDataCollectionNames.Tables );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Views, OleDbMetaDataCollectionNames.Views );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Columns, OleDbMetaDataCollectionNames.Columns );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Procedures, OleDbMetaDataCollectionNames.Procedures );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Procedure_Parameters, OleDbMetaDataCollectionNames.ProcedureParameters );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Procedure_Columns, OleDbMetaDataCollectionNames.ProcedureColumns );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Indexes, OleDbMetaDataCollectionNames.Indexes );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Primary_Keys, OleDbMetaDataCollectionNames.PrimaryKeys );
	result.Helper__Reg__OleDbSchema( OleDbSchemaSupports, Schema_OleDb__Descrs.Foreign_Keys, OleDbMetaDataCollectionNames.ForeignKeys );
	
	return result;
 }
 
 public int Count
 {
  get
  {
	return m_Items.Count;
  }
 }
 
 public Schema_Std__Descr this[ int index ]
 {
  get
  {
	return m_Items[index];
  }
 }
 
 /// <summary>
 /// Returns null when no entry has exactly this name; matching is case-sensitive, unlike the
 /// keyword list.
 /// </summary>
 public Schema_Std__Descr Find( string collectionName )
 {
	SearchResult<int> SearchResult;
	SearchResult=LowerSearch.Exec( m_Items, collectionName, sm_Less );
	if( !SearchResult.result )
		return null;
	
	return m_Items[SearchResult.position];
 }
 
 /// <summary>
 /// Inserts at the position the search returns without checking for an existing match, so two
 /// descriptors with the same name would both be kept.
 /// </summary>
 private void Helper__Add( Schema_Std__Descr descr )
 {	
	SearchResult<int> SearchResult;
	SearchResult=LowerSearch.Exec( m_Items, descr, sm_Less );
	m_Items.Insert( SearchResult.position, descr );
 }
 
 private
 void Helper__Reg__OleDbSchema( Core_OleDbSchemaSupportList OleDbSchemaSupports, Schema_OleDb__Descr OleDbSchemaTableDescr, string MetaDataCollectionName )
 {
	TDBSchemaSupport
	OleDbSchemaSupport;
	int
	restriction_count;
	Schema_Std__RestrictionDescr[]
	Restrictions;
	uint
	rid;
	int
	support_count;
	uint
	mask;
	int
	restriction_identifier_part_count;
	int
	pos;
	Schema_Std__Descr
	new_OleDbSchemaTableDescr;
	uint
	restriction_support;
	
	// Schemas the provider does not list are left out of the collection list entirely.
	OleDbSchemaSupport=OleDbSchemaSupports.Find( OleDbSchemaTableDescr.ID );
	if( OleDbSchemaSupport==null )
		return;
	
	restriction_count=OleDbSchemaTableDescr.GetRestrictionCount();
	
	// Bit n of RestrictionSupport stands for restriction n, so a valid mask is below 1 << count;
	// with 3 restrictions the limit is 8, and a mask such as 0x9 is reported as an error.
	rid=1u << restriction_count;
	if( OleDbSchemaSupport.RestrictionSupport >= rid )
	{
		Core_ExceptionRecord
		er;
		er=new Core_ExceptionRecord( HResultCode.E_FAIL, ErrSourceID.Core_MetaDataCollectionList, ErrMessageID.cn_err__bug_check__unexpected_number_of_supported_restrictions_of_oledb_schema_4 );
		er.push( OleDbSchemaTableDescr.Name ).push( OleDbSchemaTableDescr.ID ).push( string.Format( "0x{0:X}", OleDbSchemaSupport.RestrictionSupport ) ).push( restriction_count );
		ThrowSysError.not_supported( er );
	}
	
	support_count=0;
	// Counts the set bits; e.g. mask 0x5 gives 2.
	for( restriction_support=OleDbSchemaSupport.RestrictionSupport; restriction_support!=0u; restriction_support>>=1 ) {
		if( (restriction_support & 1u)!=0u )
			support_count++;
	}
	
	// Restrictions stays null when no restriction is supported.
	Restrictions=null;
	restriction_identifier_part_count=0;
	if( support_count>0 )
	{
		Restrictions=new Schema_Std__RestrictionDescr[support_count];

		mask=1u;
		pos=0;
		// Copies the name and default of each supported restriction in ascending bit order; for
		// mask 0x5, restrictions 0 and 2 land at positions 0 and 1, and only those copied are
		// counted as identifier parts.
		for( rid=0u; rid<(uint)restriction_count; rid++ )
		{
			if( (OleDbSchemaSupport.RestrictionSupport & mask)!=0u )
			{
				if( OleDbSchemaTableDescr.Restrictions[(int)rid].IsIdentifierPart )
					restriction_identifier_part_count++;
				Restrictions[pos]=new Schema_Std__RestrictionDescr( OleDbSchemaTableDescr.Restrictions[(int)rid].Name, OleDbSchemaTableDescr.Restrictions[(int)rid].DefaultValue_N );
				pos++;
			}
			mask<<=1;
		}
	}
	
	// The descriptor takes the standard collection name rather than the OLE DB descriptor's name,
	// and keeps the OLE DB schema ID for the provider-based builder.
	new_OleDbSchemaTableDescr=
		new Schema_Std__Descr
		(
			MetaDataCollectionName,
			schema.std.builders.Schema_Std__Builder__FromProvider.build,
			OleDbSchemaTableDescr.ID,
			Restrictions,
			restriction_identifier_part_count
		);
	Helper__Add( new_OleDbSchemaTableDescr );
 }
 
 static readonly
 tag_less sm_Less=new tag_less();
 
 /// <summary>
 /// Four overloads let LowerSearch compare descriptors with each other or with a bare name string;
 /// all reduce to an ordinal comparison of names.
 /// </summary>
 private sealed class tag_less
  : ILess2< Schema_Std__Descr, Schema_Std__Descr >
  , ILess2< Schema_Std__Descr, string >
  , ILess2< string, Schema_Std__Descr >
  , ILess2< string, string >
 {
  public bool is_less( Schema_Std__Descr descr1, Schema_Std__Descr descr2 )
  {
	return
		is_less( descr1.Name, descr2.Name );
  }
  
  public bool is_less( Schema_Std__Descr descr, string id )
  {
	return
		is_less( descr.Name, id );
  }
  
  public bool is_less( string id, Schema_Std__Descr descr )
  {
	return
		is_less( id, descr.Name );
  }
  
  public bool is_less( string id1, string id2 )
  {
	return
		System.StringComparer.Ordinal.Compare( id1, id2 ) < 0;
  }
 }
}} // namespace fendevio.data.oledb.core
