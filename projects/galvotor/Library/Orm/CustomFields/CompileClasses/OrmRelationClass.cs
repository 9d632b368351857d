/*
 * Describes one link between a child type and a parent type, named by their definition strings. It
 * holds the property name on each side, the pairs of fields that join the two types, and a flag.
 * All members are plain settable state with no checks.
 */
using System.Collections.Generic;

namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  public class OrmRelationClass : ICompileClass
  {
    private string _ChildOrmTypeDefinition;
    private string _NavigationProperty;
    private string _ParentOrmTypeDefinition;
    private string _CollectionProperty;
    private List<OrmRelationFieldClass> _RelationFields;
    private bool _IsExtendedHolder;

    public OrmRelationClass()
    {
    }

    public string ChildOrmTypeDefinition
    {
      get
      {
        return this._ChildOrmTypeDefinition;
      }
      set
      {
        this._ChildOrmTypeDefinition = value;
      }
    }

    public string NavigationProperty
    {
      get
      {
        return this._NavigationProperty;
      }
      set
      {
        this._NavigationProperty = value;
      }
    }

    public string ParentOrmTypeDefinition
    {
      get
      {
        return this._ParentOrmTypeDefinition;
      }
      set
      {
        this._ParentOrmTypeDefinition = value;
      }
    }

    public string CollectionProperty
    {
      get
      {
        return this._CollectionProperty;
      }
      set
      {
        this._CollectionProperty = value;
      }
    }

    public List<OrmRelationFieldClass> RelationFields
    {
      // Unlike the list properties of OrmFieldClass and OrmTypeClass, this getter creates no list.
      // It returns null until a caller assigns one, so callers must check before adding.
      get
      {
        return this._RelationFields;
      }
      set
      {
        this._RelationFields = value;
      }
    }

    public bool IsExtendedHolder
    {
      get
      {
        return this._IsExtendedHolder;
      }
      set
      {
        this._IsExtendedHolder = value;
      }
    }
  }
}
