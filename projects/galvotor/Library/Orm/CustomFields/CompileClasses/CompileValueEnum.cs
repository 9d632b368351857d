namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
  /// <summary>
  /// The pass in which the generator adds an ORM type to the compile unit. None is the default
  /// and is compiled between Before and After.
  /// </summary>
  public enum CompileValueEnum
  {
    None,
    Before,
    After
  }
}
