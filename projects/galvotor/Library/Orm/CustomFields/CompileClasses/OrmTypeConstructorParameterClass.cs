/*
 * Names one constructor parameter and gives its CLR type. Both stay null until set, and nothing
 * checks that the name is unique within its constructor.
 */
namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  public class OrmTypeConstructorParameterClass : ICompileClass
  {
    private System.Type _Type;
    private string _Name;

    public OrmTypeConstructorParameterClass()
    {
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
  }
}
