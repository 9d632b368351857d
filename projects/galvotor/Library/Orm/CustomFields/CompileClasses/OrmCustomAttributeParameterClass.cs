/*
 * Holds one named value with its System.Type and a flag marking it as an enum, all as plain
 * settable state. Nothing is checked, so Value need not match Type, and IsEnum is whatever a
 * caller sets.
 */
namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  public class OrmCustomAttributeParameterClass
  {
    private string _Name;
    private object _Value;
    private System.Type _Type;
    private bool _IsEnum;

    public OrmCustomAttributeParameterClass()
    {
    }

    public string Name
    {
      get
      {
        return this._Name;
      }
      set
      {
        this._Name = value;
      }
    }

    public object Value
    {
      get
      {
        return this._Value;
      }
      set
      {
        this._Value = value;
      }
    }

    public System.Type Type
    {
      get
      {
        return this._Type;
      }
      set
      {
        this._Type = value;
      }
    }

    public bool IsEnum
    {
      get
      {
        return this._IsEnum;
      }
      set
      {
        this._IsEnum = value;
      }
    }
  }
}
