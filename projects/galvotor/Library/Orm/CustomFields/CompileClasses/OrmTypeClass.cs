/*
 * Describes one type to be built. It holds the type's name and definition string, its labels and
 * table name, what it inherits, its extension settings, the interfaces it takes, its constructors
 * and custom attributes, and flags for persistence, automatic field creation and the compile pass.
 * Each property is a plain get/set with no checks. The three list properties create an empty list
 * on first read, so callers can add to them at once. Constructors hold OrmTypeConstructorClass
 * entries, which in turn hold OrmTypeConstructorParameterClass entries.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  public class OrmTypeClass : ICompileClass
  {
    private string _OrmTypeName;
    private string _OrmTypeDefinition;
    private string _DisplayName;
    private string _Description;
    private string _TableName;
    private string _InheritsDefinition;
    private bool _IsPersistent;
    /// <summary>
    /// ExtensionClass, IsExtensionClass and ClassToExtend are stored independently. Nothing here
    /// keeps the flag in step with the two names.
    /// </summary>
    private string _ExtensionClass;
    private bool _IsExtensionClass;
    private string _ClassToExtend;
    /// <summary>
    /// The list fields stay null until their property is first read or set.
    /// </summary>
    private List<Type> _Interfaces;
    private List<OrmTypeConstructorClass> _Constructors;
    private List<OrmCustomAttributeClass> _Attributes;
    private bool _DisableAutomaticCreationOfFields;
    private CompileValueEnum _EnableCompile;

    public OrmTypeClass()
    {
    }

    public string OrmTypeName
    {
      get
      {
        return this._OrmTypeName;
      }
      set
      {
        this._OrmTypeName = value;
      }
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

    public string InheritsDefinition
    {
      get
      {
        return this._InheritsDefinition;
      }
      set
      {
        this._InheritsDefinition = value;
      }
    }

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

    public string ExtensionClass
    {
      get
      {
        return this._ExtensionClass;
      }
      set
      {
        this._ExtensionClass = value;
      }
    }

    public bool IsExtensionClass
    {
      get
      {
        return this._IsExtensionClass;
      }
      set
      {
        this._IsExtensionClass = value;
      }
    }

    public string ClassToExtend
    {
      get
      {
        return this._ClassToExtend;
      }
      set
      {
        this._ClassToExtend = value;
      }
    }

    /// <summary>
    /// Created on first read. Assigning null makes the next read create a fresh empty list rather
    /// than return null.
    /// </summary>
    public List<Type> Interfaces
    {
      get
      {
        if (this._Interfaces == null)
          this._Interfaces = new List<Type>();
        return this._Interfaces;
      }
      set
      {
        this._Interfaces = value;
      }
    }

    /// <summary>
    /// Each entry lists one constructor's parameters by type and name, in list order.
    /// </summary>
    public List<OrmTypeConstructorClass> Constructors
    {
      get
      {
        if (this._Constructors == null)
          this._Constructors = new List<OrmTypeConstructorClass>();
        return this._Constructors;
      }
      set
      {
        this._Constructors = value;
      }
    }

    /// <summary>
    /// Uses the same lazy pattern as Interfaces. It holds OrmCustomAttributeClass entries for the
    /// type itself, separate from the per-field attributes on OrmFieldClass.
    /// </summary>
    public List<OrmCustomAttributeClass> Attributes
    {
      get
      {
        if (this._Attributes == null)
          this._Attributes = new List<OrmCustomAttributeClass>();
        return this._Attributes;
      }
      set
      {
        this._Attributes = value;
      }
    }

    /// <summary>
    /// The value is only stored here; this class creates no fields whatever it is set to.
    /// </summary>
    public bool DisableAutomaticCreationOfFields
    {
      get
      {
        return this._DisableAutomaticCreationOfFields;
      }
      set
      {
        this._DisableAutomaticCreationOfFields = value;
      }
    }

    /// <summary>
    /// The generator pass this type is compiled in; None unless set.
    /// </summary>
    public CompileValueEnum EnableCompile
    {
      get
      {
        return this._EnableCompile;
      }
      set
      {
        this._EnableCompile = value;
      }
    }
  }
}
