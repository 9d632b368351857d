using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.BaseObjects
{
    /// <summary>
    /// The results of one or more validations; its state is read from the results it holds.
    /// </summary>
    public class BaseResultInfo
    {
        #region Private Fields

        private List<ResultInfo> _ListOfResultInfo;

        #endregion Private Fields

        #region Public Constructors

        public BaseResultInfo()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Never null; callers add to it directly.
        /// </summary>
        public List<ResultInfo> ListOfResultInfo
        {
            get
            {
                if (_ListOfResultInfo == null)
                {
                    _ListOfResultInfo = new List<ResultInfo>();
                }
                return _ListOfResultInfo;
            }
            set { _ListOfResultInfo = value; }
        }

        /// <summary>
        /// The highest severity among the results; None when there are none.
        /// </summary>
        public SeverityEnum Severity
        {
            get
            {
                if (ListOfResultInfo.Count == 0)
                {
                    return SeverityEnum.None;
                }
                return ListOfResultInfo.Max(r => r.Severity);
            }
        }

        #endregion Public Properties

        #region Public Methods

        public bool HasError()
        {
            return ListOfResultInfo.Any(r => r.Severity >= SeverityEnum.ErrorSkip);
        }

        public bool HasWarning()
        {
            return ListOfResultInfo.Any(r => r.Severity == SeverityEnum.WarningContinue || r.Severity == SeverityEnum.WarningSkip);
        }

        /// <summary>
        /// True when a result asks to skip the record: WarningSkip or ErrorSkip and above.
        /// </summary>
        public bool ShouldSkip()
        {
            return ListOfResultInfo.Any(r => r.Severity == SeverityEnum.WarningSkip || r.Severity >= SeverityEnum.ErrorSkip);
        }

        #endregion Public Methods
    }
}
