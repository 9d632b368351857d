namespace galvotor.Library.Reporting
{
    /// <summary>
    /// The files of a report zip; an entry absent from the zip leaves its field null.
    /// </summary>
    public class GalvotorReportZipContent
    {
        /// <summary>
        /// Set when the zip holds the CreateNewReport marker entry.
        /// </summary>
        public bool ShouldCreateNew { get; set; }

        public byte[] ReportTemplate { get; set; }

        public byte[] ReportDataFile { get; set; }

        public byte[] ReportThumbNail { get; set; }

        public byte[] ReportStyleFile { get; set; }

        public byte[] ReportPdfExampleFile { get; set; }

        public byte[] ReportLogoFile { get; set; }
    }
}
