/*
 * Declares a contract for an object that holds a mutable list of ResultInfo entries and exposes a
 * Severity plus yes/no queries for error, warning and skip states.
 */
using System.Collections.Generic;
using galvotor.Library.BaseObjects;

namespace galvotor.Library.Attributes
{
    public interface IBaseResultInfoWrapper
    {
        #region Methods (3)

        // Public Methods (3) 

        bool HasError();

        bool HasWarning();

        bool ShouldSkip();

        #endregion Methods

        #region Properties (2)

        SeverityEnum Severity { get; }

        /// <summary>
        /// List of result information.
        /// </summary>
        List<ResultInfo> ListOfResultInfo { get; set; }

        #endregion Properties
    }
}
