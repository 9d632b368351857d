/*
 * Describes named progress steps, each with a weight and the duration of its last execution, and
 * wraps a list of them in ProgressElementsEventArgs for ManageProgress.ProgressElementsSet
 * handlers.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.BaseObjects
{
    public class ProgressElements
    {
        private string _Name;
        private TimeSpan _LastExecutionDuration;
        /// <summary>
        /// Defaults to 0; no range is enforced.
        /// </summary>
        private int _Weight;

        public ProgressElements()
        {
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public TimeSpan LastExecutionDuration
        {
            get { return _LastExecutionDuration; }
            set { _LastExecutionDuration = value; }
        }
        public int Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }

    }
    public class ProgressElementsEventArgs : System.EventArgs
    {
        private List<ProgressElements> _ProgressElements;

        public ProgressElementsEventArgs()
        {
        }
        /// <summary>
        /// ManageProgress passes its stored list here directly, so handlers receive the same list
        /// instance that ProgressElementsCollection returns, and changes made by either side are
        /// visible to the other.
        /// </summary>
        public List<ProgressElements> ProgressElements
        {
            get { return _ProgressElements; }
            set { _ProgressElements = value; }
        }

    }
}
