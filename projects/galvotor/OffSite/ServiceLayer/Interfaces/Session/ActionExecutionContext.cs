using System.Collections.Generic;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Session
{
    /// <summary>
    /// For each subtask, keep the information needed to execute a given subtask, like the selected profile, culture, historyhandling, etc.
    /// <para>
    /// Information from this class is also used when adding the ActionId from the ActionSubTaskHolder to session from the current ExecutionContext and given setup. 
    /// Currently used for agency select and I/O file selection.
    /// </para>
    /// </summary>
        public class ActionExecutionContext
        {
            /// <summary>
            /// Created on first read of SubTaskContexts, so callers never get null from that
            /// getter.
            /// </summary>
            private IList<SubTaskContext>? _subTaskExecutionContexts;

        /// <summary>
        /// Build an instance of this class.
        /// </summary>
        public ActionExecutionContext()
            {
            }

            /// <summary>
            /// SubtaskExecution contexts
            /// </summary>
            public IList<SubTaskContext> SubTaskContexts
            {
                get
                {
                    // Lazy creation means an unused context allocates no list.
                    if (_subTaskExecutionContexts == null)
                    {
                        // Created as a List, although a setter may supply any IList
                        // implementation.
                        _subTaskExecutionContexts = new List<SubTaskContext>();
                    }
                    return _subTaskExecutionContexts;
                }
                // Assigning null is allowed; the next read then replaces it with a new empty list.
                set => _subTaskExecutionContexts = value;
            }
        }
}
