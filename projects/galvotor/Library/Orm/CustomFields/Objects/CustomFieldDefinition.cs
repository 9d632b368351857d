/*
 * Describes a custom field for data-contract serialization: its type name, field name, labels,
 * FieldTypeEnum type, flags and primary key position. Each serialized member also carries
 * SystemField. Most members are auto-properties; three use explicit backing fields.
 */
using galvotor.Library.Orm.CustomFields.Objects.Config;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.Library.Orm.CustomFields.Objects
{
  [DataContract]
  public class CustomFieldDefinition
  {
    private bool _IsManuallyEntered;
    private bool _IsNonVolatile;
    /// <summary>
    /// For IsFilledWithGuid the attributes sit on the private field, not on the property. The
    /// contract therefore serializes the field directly, and the property at the end carries no
    /// attributes.
    /// </summary>
    [SystemField]
    [DataMember]
    private bool _IsFilledWithGuid;

    [SystemField]
    [DataMember]
    public string OrmTypeName { get; set; }

    [DataMember]
    [SystemField]
    public string FieldName { get; set; }

    [DataMember]
    [SystemField]
    public string DisplayName { get; set; }

    [SystemField]
    [DataMember]
    public string Description { get; set; }

    [DataMember]
    [SystemField]
    public FieldTypeEnum FieldType { get; set; }

    [SystemField]
    [DataMember]
    public bool IsConfigurable { get; set; }

    [SystemField]
    [DataMember]
    public bool IsManuallyEntered
    {
      get
      {
        return this._IsManuallyEntered;
      }
      set
      {
        this._IsManuallyEntered = value;
      }
    }

    [SystemField]
    [DataMember]
    public bool IsNonVolatile
    {
      get
      {
        return this._IsNonVolatile;
      }
      set
      {
        this._IsNonVolatile = value;
      }
    }

    [DataMember]
    [SystemField]
    public int? PrimaryKeyColumnOrder { get; set; }

    public bool IsFilledWithGuid
    {
      get
      {
        return this._IsFilledWithGuid;
      }
      set
      {
        this._IsFilledWithGuid = value;
      }
    }
  }
}
