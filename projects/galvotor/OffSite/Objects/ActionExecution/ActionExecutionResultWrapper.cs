/*
 * Closes the localizable result wrapper over ActionExecutionResult and adds no members of its own.
 */
using galvotor.Common.Resources;
using galvotor.Library.Wrappers;

namespace galvotor.OffSite.Objects.ActionExecution
{
	public class ActionExecutionResultWrapper : LocalizableResultWrapper<ActionExecutionResult>
	{
		public ActionExecutionResultWrapper()
		{
		}
	}
}
