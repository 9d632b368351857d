/*
 * Contract for validation attributes: a settable Severity and an Execute that checks a source
 * field description and returns a result wrapper.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives

  using BaseObjects;
  using System.Linq.Expressions;

  #endregion

  public interface IValidationAttribute : IAttribute
  {
    #region Properties

    SeverityEnum Severity { set; get; }

    #endregion

    #region Methods

    BaseResultInfoWrapper Execute(SourceFieldDescription source);

    #endregion
  }
}
