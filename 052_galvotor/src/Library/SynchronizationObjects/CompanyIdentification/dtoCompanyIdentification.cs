using System;

namespace galvotor.Library.SynchronizationObjects.CompanyIdentification
{
    /// <summary>
    /// A company of a contract matched by the corporate-rating service: the company's code and
    /// type in the contract and the id of its match. The property names are those of the
    /// TempCrDownload rows the download is stored as.
    /// </summary>
    public class dtoCompanyIdentification
    {
        public string Code { get; set; }

        public int TypeEnum { get; set; }

        public string MatchId { get; set; }

        /// <summary>
        /// When the service last changed the match; the next download asks for changes after the
        /// newest one.
        /// </summary>
        public DateTimeOffset LastModified { get; set; }
    }
}
