/*
 * Names the child and parent types of a relation and the property on each side. All four are
 * serializable strings with no checks or defaults.
 */
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.Library.Orm.CustomFields.Objects
{
  [DataContract]
  public class CustomRelationDefinition
  {
    [SystemField]
    [DataMember]
    public string ChildOrmTypeName { get; set; }

    [SystemField]
    [DataMember]
    public string ParentOrmTypeName { get; set; }

    [DataMember]
    [SystemField]
    public string NavigationProperty { get; set; }

    [DataMember]
    [SystemField]
    public string CollectionProperty { get; set; }
  }
}
