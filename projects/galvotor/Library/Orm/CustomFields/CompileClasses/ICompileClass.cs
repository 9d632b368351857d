namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  /// <summary>
  /// Marks one compile instruction for the generator: a type, a field, a relation, a constructor
  /// or an attribute description. The generator picks the kinds it needs out of one list.
  /// </summary>
  public interface ICompileClass
  {
  }
}
