/*
 * Passes an action execution result wrapper to event handlers; the wrapper is fixed at
 * construction.
 */
using System;

namespace galvotor.OffSite.Objects.ActionExecution
{
	public class ActionExecutionEventArgs : EventArgs
	{
		public ActionExecutionEventArgs(ActionExecutionResultWrapper result)
		{
			ResultWrapper = result;
		}

		public ActionExecutionResultWrapper ResultWrapper { get; }
	}
}
