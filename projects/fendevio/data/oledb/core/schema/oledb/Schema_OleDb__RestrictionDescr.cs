/*
 * Describes one schema restriction: the rowset column it filters, whether that column is part of
 * an object identifier, and a default value wrapped so that it can be null.
 */
using fendevio.data.oledb.structure;


namespace fendevio.data.oledb.core.schema.oledb
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591



internal struct Schema_OleDb__RestrictionDescr
{
private readonly bool m_IsIdentifierPart; private readonly string m_Name;
private readonly Structure_ValueWithNull<string> m_DefaultValue;


public Schema_OleDb__RestrictionDescr(bool IsIdentifierPart, string Name)
{
m_IsIdentifierPart = IsIdentifierPart; m_Name = Name;
// The constructor always leaves the default in its empty state, as
// default(Structure_ValueWithNull<string>).
m_DefaultValue = default(Structure_ValueWithNull<string>);
}


public bool IsIdentifierPart { get { return m_IsIdentifierPart; } }
public string Name { get { return m_Name; } }
public Structure_ValueWithNull<string> DefaultValue_N { get { return m_DefaultValue; } }

}//end class


}//end namespace fendevio.data.oledb.core.schema.oledb
