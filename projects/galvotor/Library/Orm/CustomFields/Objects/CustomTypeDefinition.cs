/*
 * Describes a custom type for data-contract serialization: its name, labels and table name, plus
 * flags for configurability, entity status and persistence. Every public property carries both
 * DataMember and SystemField.
 */
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.Library.Orm.CustomFields.Objects
{
  [DataContract]
  public class CustomTypeDefinition
  {
    /// <summary>
    /// Backing fields for three properties that are otherwise plain get/set and add no logic. Both
    /// bools start false and TableName starts null until set.
    /// </summary>
    private bool _IsEntity;
    private string _TableName;
    private bool _IsPersistent;

    [DataMember]
    [SystemField]
    public string OrmTypeName { get; set; }

    [DataMember]
    [SystemField]
    public string DisplayName { get; set; }

    [DataMember]
    [SystemField]
    public string Description { get; set; }

    [SystemField]
    [DataMember]
    public bool IsConfigurable { get; set; }

    [SystemField]
    [DataMember]
    public bool IsEntity
    {
      get
      {
        return this._IsEntity;
      }
      set
      {
        this._IsEntity = value;
      }
    }

    [DataMember]
    [SystemField]
    public string TableName
    {
      get
      {
        return this._TableName;
      }
      set
      {
        this._TableName = value;
      }
    }

    [DataMember]
    [SystemField]
    public bool IsPersistent
    {
      get
      {
        return this._IsPersistent;
      }
      set
      {
        this._IsPersistent = value;
      }
    }
  }
}
