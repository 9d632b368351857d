/*
 * Event argument for ManageProgress.Started, carrying the process name passed to
 * ManageProgress.Start so that handlers know which process began.
 */
using System;

namespace galvotor.Library.BaseObjects
{
    public class StartedEventArgs : EventArgs
    {
        #region Private Fields

        private string _StartedProcess;

        #endregion Private Fields

        #region Public Constructors

        public StartedEventArgs()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public string StartedProcess
        {
            get { return _StartedProcess; }
            set { _StartedProcess = value; }
        }

        #endregion Public Properties
    }
}
