/*
 * Result of an action run: the ids of executed session actions plus the tasks produced. Both
 * getters turn null into an empty collection, even after null is assigned, so readers never see
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using galvotor.OffSite.Objects.Tasks;

namespace galvotor.OffSite.Objects.ActionExecution
{
	public class ActionExecutionResult
	{
		#region Fields

		IList<string> _executedSessionActionIds;

		IEnumerable<BaseTask> _tasks;

		#endregion Fields

		#region Properties

		public IList<string> ExecutedSessionActionIds
		{
			get
			{
				if (_executedSessionActionIds == null)
				{
					// The list made here is stored, so items added through the getter are kept.
					_executedSessionActionIds = new List<string>();
				}

				return _executedSessionActionIds;
			}
			set => _executedSessionActionIds = value;
		}

		public IEnumerable<BaseTask> Tasks
		{
			get
			{
				if (_tasks == null)
				{
					_tasks = Enumerable.Empty<BaseTask>();
				}

				return _tasks;
			}
			set => _tasks = value;
		}

	}
	#endregion Properties
}
