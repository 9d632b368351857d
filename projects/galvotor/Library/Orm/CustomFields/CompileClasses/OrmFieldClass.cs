/*
 * Describes one field as a mutable set of settings: its name and labels, its CLR type with a
 * separate text descriptor, its key position, several flags, and a list of custom attributes. No
 * setter checks its value, so any mix of flags and types can be stored.
 */
namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  public class OrmFieldClass : ICompileClass
  {
    private string _OrmTypeDefinition;
    private string _FieldName;
    private string _DisplayName;
    private string _Description;
    /// <summary>
    /// FieldType and FieldTypeDescriptor are stored apart, and nothing in this class keeps them in
    /// step.
    /// </summary>
    private System.Type _FieldType;
    private string _FieldTypeDescriptor;
    private bool _IsConfigurable;
    private bool _IsManuallyEntered;
    /// <summary>
    /// Nullable, so null and zero stay distinct. The class stores any value, including negative
    /// values or a value repeated across fields, without checking.
    /// </summary>
    private int? _PrimaryKeyColumnOrder;
    private System.Collections.Generic.List<OrmCustomAttributeClass> _Attributes;
    private bool _DoNotAddOrmSystemField;
    private bool _IsFilledWithGuid;

    public OrmFieldClass()
    {
    }

    public string OrmTypeDefinition
    {
      get
      {
        return this._OrmTypeDefinition;
      }
      set
      {
        this._OrmTypeDefinition = value;
      }
    }

    public string FieldName
    {
      get
      {
        return this._FieldName;
      }
      set
      {
        this._FieldName = value;
      }
    }

    public string DisplayName
    {
      get
      {
        return this._DisplayName;
      }
      set
      {
        this._DisplayName = value;
      }
    }

    public string Description
    {
      get
      {
        return this._Description;
      }
      set
      {
        this._Description = value;
      }
    }

    public System.Type FieldType
    {
      get
      {
        return this._FieldType;
      }
      set
      {
        this._FieldType = value;
      }
    }

    public string FieldTypeDescriptor
    {
      get
      {
        return this._FieldTypeDescriptor;
      }
      set
      {
        this._FieldTypeDescriptor = value;
      }
    }

    public bool IsConfigurable
    {
      get
      {
        return this._IsConfigurable;
      }
      set
      {
        this._IsConfigurable = value;
      }
    }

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

    public int? PrimaryKeyColumnOrder
    {
      get
      {
        return this._PrimaryKeyColumnOrder;
      }
      set
      {
        this._PrimaryKeyColumnOrder = value;
      }
    }

    public System.Collections.Generic.List<OrmCustomAttributeClass> Attributes
    {
      // Created on first read, so callers can add attributes without a null check. Reading it on a
      // fresh object therefore allocates an empty list.
      get
      {
        if (this._Attributes == null)
          this._Attributes = new System.Collections.Generic.List<OrmCustomAttributeClass>();
        return this._Attributes;
      }
      // Assigning null is allowed and only clears the field. The next get replaces it with a new
      // empty list.
      set
      {
        this._Attributes = value;
      }
    }

    public bool DoNotAddOrmSystemField
    {
      get
      {
        return this._DoNotAddOrmSystemField;
      }
      set
      {
        this._DoNotAddOrmSystemField = value;
      }
    }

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
