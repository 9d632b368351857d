/*
 * Holder for one ActionDataMessage that turns its severity into the error and warning flags and
 * exposes Message and Severity straight from Data.
 */
using galvotor.Library.BaseObjects;
using galvotor.Library.Language.Objects;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
  public class ActionDataMessageHolder : ActionDataHolder<ActionDataMessage>
  {
    #region Constructors and Initializers
    public ActionDataMessageHolder()
    {

    }
    #endregion Constructors and Initializers
    #region Public Methods

    public override bool HasError()
    {
        // Relies on SeverityEnum ordering: values above Critical mean error, and otherwise the
        // answer comes from descendant holders.
        if (Data.Severity > SeverityEnum.Critical)
        {
            return true;
        }

        return base.HasError();
    }

    public override bool HasWarning()
    {
        // Warning through Critical, both inclusive, count as a warning.
        if (Data.Severity >= SeverityEnum.Warning && Data.Severity <= SeverityEnum.Critical)
        {
            return true;
        }

        return base.HasWarning();
    }

    #endregion Public Methods

    public ILocalizedString Message
    {
        get => Data.Message;
        set => Data.Message = value;
    }

    public SeverityEnum Severity
    {
        get => Data.Severity;
        set => Data.Severity = value;
    }
	}
}
