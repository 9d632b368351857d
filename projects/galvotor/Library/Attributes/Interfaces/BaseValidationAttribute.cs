/*
 * Base for validation attributes: it reports AttributeTypeEnum.Validation and holds a tracked
 * Severity. Its Execute throws NotImplementedException until a subclass overrides it.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives

  using BaseObjects;
  using System;

  #endregion

  public class BaseValidationAttribute : BaseAttribute, IValidationAttribute
  {
    #region Fields

    /// <summary>
    /// Severity starts at Validation when it is not set.
    /// </summary>
    private SeverityEnum fSeverity = SeverityEnum.Validation;

    #endregion

    #region Constructors

    public BaseValidationAttribute()
     : base(0)
    {
    }

    #endregion

    #region Properties

    public override AttributeTypeEnum AttributeType => AttributeTypeEnum.Validation;

    public SeverityEnum Severity
    {
      get { return fSeverity; }
      set
      {
        // Passing the change through OnPropertyChanged records Severity in UpdateProperty and
        // keeps its original value.
        OnPropertyChanged(() => Severity, Severity, Severity == value, value);
        fSeverity = value;
      }
    }
    #endregion

    #region Methods

    public virtual BaseResultInfoWrapper Execute(SourceFieldDescription source)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
