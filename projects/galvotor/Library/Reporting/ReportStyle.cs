namespace galvotor.Library.Reporting
{
    /// <summary>
    /// The root style ("Default"): its own font values are the parents of one style holder per
    /// report band.
    /// </summary>
    public class ReportStyle : ReportStyleBase
    {
        private ReportStyleHolder reportHeader;
        private ReportStyleHolder pageHeader;
        private ReportStyleHolder detail;
        private ReportStyleHolder pageFooter;
        private ReportStyleHolder reportFooter;

        /// <summary>
        /// Each holder getter creates an empty holder on first read, like the children of a
        /// holder, so an unset holder inherits everything from the root.
        /// </summary>
        public ReportStyleHolder ReportHeader
        {
            get => reportHeader ?? (reportHeader = new ReportStyleHolder());
            set => reportHeader = value;
        }

        public ReportStyleHolder PageHeader
        {
            get => pageHeader ?? (pageHeader = new ReportStyleHolder());
            set => pageHeader = value;
        }

        public ReportStyleHolder Detail
        {
            get => detail ?? (detail = new ReportStyleHolder());
            set => detail = value;
        }

        public ReportStyleHolder PageFooter
        {
            get => pageFooter ?? (pageFooter = new ReportStyleHolder());
            set => pageFooter = value;
        }

        public ReportStyleHolder ReportFooter
        {
            get => reportFooter ?? (reportFooter = new ReportStyleHolder());
            set => reportFooter = value;
        }
    }
}
