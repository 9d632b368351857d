/*
 * Plain serializable data describing one subtask of an action execution: the subtask id, the ids
 * of the profiles it uses, and a flag for whether history is created and registered.
 */
using System.Collections.Generic;

namespace galvotor.OffSite.ServiceLayer.Session
{
    public class SerializableSubTaskContext
    {
        private string _actionSubTaskId;

        private List<string> _profileIds;
        
        private bool _createAndRegisterHistory;

        public SerializableSubTaskContext()
        {
        }
        
        public string ActionSubTaskId
        {
            get
            {
                return _actionSubTaskId;
            }
            set
            {
                _actionSubTaskId = value;
            }
        }
        
        public List<string> ProfileIds
        {
            get
            {
                // Created lazily, so reads never return null, and a null assignment becomes an
                // empty list on the next read.
                if (_profileIds == null)
                {
                    _profileIds = new List<string>();
                }

                return _profileIds;
            }
            set
            {
                _profileIds = value;
            }
        }
        public bool CreateAndRegisterHistory
        {
            get
            {
                return _createAndRegisterHistory;
            }
            set
            {
                _createAndRegisterHistory = value;
            }
        }
    }
}
