/*
 * Pairs a child field name and a parent field name with a column order, all serializable.
 * ColumnOrder is zero when it is not set.
 */
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.Library.Orm.CustomFields.Objects
{
  [DataContract]
  public class CustomRelationField
  {
    [DataMember]
    [SystemField]
    public string ChildFieldName { get; set; }

    [DataMember]
    [SystemField]
    public string ParentFieldName { get; set; }

    [SystemField]
    [DataMember]
    public int ColumnOrder { get; set; }
  }
}
