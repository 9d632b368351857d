using System;
using System.Collections;
using System.IO;
using galvotor.Library.Reporting;

namespace galvotor.Common.UI.Reporting
{
    /// <summary>
    /// Builds and renders reports from report templates (.repx) with the report engine of the
    /// UI library. That engine (DevExpress XtraReports) is not part of this build: every call ends
    /// in a NotSupportedException that names the missing engine.
    /// </summary>
    public static class ReportHelper
    {
        private const string EngineMissingMessage = "Reports cannot be created: the report engine (DevExpress XtraReports) is not available in this build.";

        /// <summary>
        /// Renders data with a template (a file name or a stream) into the stream in the given
        /// format.
        /// </summary>
        public static void CreateReport(object data, Stream stream, string format = "pdf", string reportTemplate = "",
            Stream reportTemplateStream = null, string application = null, string subject = null, string title = null, string logo = null)
        {
            throw new NotSupportedException(EngineMissingMessage);
        }

        /// <summary>
        /// Loads a report from its template with the given style and logo.
        /// </summary>
        public static object GetReportFromStream(Stream template, ReportStyle reportStyle, byte[] logo)
        {
            throw new NotSupportedException(EngineMissingMessage);
        }

        /// <summary>
        /// Renders a loaded report with the data into the stream as PDF.
        /// </summary>
        public static void CreatePdf(object report, IEnumerable data, Stream stream)
        {
            throw new NotSupportedException(EngineMissingMessage);
        }
    }
}
