/*
 * Pairs one child field name with one parent field name. OrmRelationClass keeps a list of these to
 * say which fields join its two types. Nothing here is checked.
 */
namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  public class OrmRelationFieldClass
  {
    private string _ChildFieldName;
    private string _ParentFieldName;

    public OrmRelationFieldClass()
    {
    }

    public string ChildFieldName
    {
      get
      {
        return this._ChildFieldName;
      }
      set
      {
        this._ChildFieldName = value;
      }
    }

    public string ParentFieldName
    {
      get
      {
        return this._ParentFieldName;
      }
      set
      {
        this._ParentFieldName = value;
      }
    }
  }
}
