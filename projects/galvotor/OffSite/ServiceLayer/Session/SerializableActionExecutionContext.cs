/*
 * Serializable holder for the subtask contexts of one action execution, whose list is created on
 * first read so callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace galvotor.OffSite.ServiceLayer.Session
{
	public class SerializableActionExecutionContext
	{
		private IList<SerializableSubTaskContext> _subTaskContext;
		public SerializableActionExecutionContext()
		{
		}


		public IList<SerializableSubTaskContext> SubTaskContext
		{
			get 
			{
				if (_subTaskContext == null)
				{
					_subTaskContext = new List<SerializableSubTaskContext>();
				}
				
				return _subTaskContext; 
			}
	}
	}
}
