/*
 * Data contract that carries custom type, field, relation and relation-field definitions in one
 * object, each as its own flat list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.Objects.Collections
{
  /// <summary>
  /// The lists start empty for instances built in code; DataContractSerializer does not run field
  /// initializers, so a list absent from the input comes back null.
  /// </summary>
  [DataContract]
  public class CustomTypeAndFieldDefinitionWrapper
  {
    List<OffSiteCustomTypeDefinition> _CustomTypes = new List<OffSiteCustomTypeDefinition>();
    List<OffSiteCustomFieldDefinition> _CustomFields = new List<OffSiteCustomFieldDefinition>();
    List<OffSiteCustomRelationDefinition> _CustomRelations = new List<OffSiteCustomRelationDefinition>();
    List<OffSiteCustomRelationField> _CustomRelationFields = new List<OffSiteCustomRelationField>();

    /// <summary>
    /// Each list is replaced wholesale through its setter, so a reference taken earlier keeps
    /// pointing at the old list.
    /// </summary>
    [DataMember]
    public List<OffSiteCustomTypeDefinition> CustomTypes
    {
      get => _CustomTypes;
      set => _CustomTypes = value;
    }

    [DataMember]
    public List<OffSiteCustomFieldDefinition> CustomFields
    {
      get => _CustomFields;
      set => _CustomFields = value;
    }
    [DataMember]
    public List<OffSiteCustomRelationDefinition> CustomRelations
    {
      get => _CustomRelations;
      set => _CustomRelations = value;
    }
    [DataMember]
    public List<OffSiteCustomRelationField> CustomRelationFields
    {
      get => _CustomRelationFields;
      set => _CustomRelationFields = value;
    }
  }
}
