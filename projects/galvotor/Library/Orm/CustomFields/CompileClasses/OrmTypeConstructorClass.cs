/*
 * Describes one constructor as an ordered list of parameters. The list is created on first read of
 * Parameters, so a constructor with nothing set reads as having zero parameters rather than null.
 */
using System.Collections.Generic;

namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  public class OrmTypeConstructorClass : ICompileClass
  {
    private List<OrmTypeConstructorParameterClass> _Parameters;

    public OrmTypeConstructorClass()
    {
    }

    public List<OrmTypeConstructorParameterClass> Parameters
    {
      get
      {
        if (this._Parameters == null)
          this._Parameters = new List<OrmTypeConstructorParameterClass>();
        return this._Parameters;
      }
      set
      {
        this._Parameters = value;
      }
    }
  }
}
