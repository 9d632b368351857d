/*
 * Holder for a ResultInfoClass payload that maps its severity to the error and warning flags as
 * the message holder does: above Critical is an error, and Warning through Critical is a warning.
 * Descendants are consulted only when its own severity does not qualify.
 */
using galvotor.Library.BaseObjects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
  [LanguageDisplayName("ResultInfo")]
  [LanguageDescription("This contains Result information data")]
  public class ActionDataResultInfoHolder : ActionDataHolder<ResultInfoClass>, IActionDataResultInfoHolder
  {
    #region Constructors and Initializers

    public ActionDataResultInfoHolder()
    {
    }

    #endregion Constructors and Initializers

    #region Public Methods

    /// <summary>
    /// The Severity read here may be filled lazily from ResultInfo by ResultInfoClass.
    /// </summary>
    public override bool HasError()
    {
        if (Data.Severity > SeverityEnum.Critical)
        {
            return true;
        }

        return base.HasError();
    }

    public override bool HasWarning()
    {
        if (Data.Severity >= SeverityEnum.Warning && Data.Severity <= SeverityEnum.Critical)
        {
            return true;
        }

        return base.HasWarning();
    }

    #endregion Public Methods
  }
}
