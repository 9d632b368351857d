using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Library.Mapping
{
  /// <summary>
  /// Validates import mappings.
  /// </summary>
  public class ImportMappingValidator
  {
    #region public constructors

    /// <summary>
    /// Creates a new instance of the validator.
    /// </summary>
    public ImportMappingValidator()
    {
    }
    #endregion
  }
}
