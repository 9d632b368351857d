/*
 * Groups fourteen child styles under one style whose own font values, inherited from
 * ReportStyleBase, act as their parent in GetInheritedReportStyle. Each child property is created
 * on first read, so the helper's reflection loops never get a null child.
 */
namespace galvotor.Library.Reporting
{
    public class ReportStyleHolder : ReportStyleBase
    {
        /// <summary>
        /// These backing fields stay null until the matching getter runs or a setter stores a
        /// value. A setter given null makes the next read create a new instance.
        /// </summary>
        private ReportStyleBase title1;
        private ReportStyleBase title2;
        private ReportStyleBase title3;
        private ReportStyleBase title4;
        private ReportStyleBase label1;
        private ReportStyleBase label2;
        private ReportStyleBase text1;
        private ReportStyleBase text2;
        private ReportStyleBase tableHeader1;
        private ReportStyleBase tableHeader2;
        private ReportStyleBase tableFooter1;
        private ReportStyleBase tableFooter2;
        private ReportStyleBase tableCell1;
        private ReportStyleBase tableCell2;

        /// <summary>
        /// Adds nothing to the base constructor; children are created on first access, not here.
        /// </summary>
        public ReportStyleHolder() : base()
        {
        }

        public ReportStyleBase Title1
        {
            // On the first read, a new ReportStyleBase is stored and returned; later reads return
            // that same instance, so changes made through it persist in the holder.
            get => title1 ?? (title1 = new ReportStyleBase());
            set => title1 = value;
        }

        public ReportStyleBase Title2
        {
            get => title2 ?? (title2 = new ReportStyleBase());
            set => title2 = value;
        }

        public ReportStyleBase Title3
        {
            get => title3 ?? (title3 = new ReportStyleBase());
            set => title3 = value;
        }

        public ReportStyleBase Title4
        {
            get => title4 ?? (title4 = new ReportStyleBase());
            set => title4 = value;
        }

        public ReportStyleBase Label1
        {
            get => label1 ?? (label1 = new ReportStyleBase()); 
            set => label1 = value;
        }

        public ReportStyleBase Label2
        {
            get => label2 ?? (label2 = new ReportStyleBase());
            set => label2 = value;
        }

        public ReportStyleBase Text1
        {
            get => text1 ?? (text1 = new ReportStyleBase());
            set => text1 = value;
        }

        public ReportStyleBase Text2
        {
            get => text2 ?? (text2 = new ReportStyleBase());
            set => text2 = value;
        }

        public ReportStyleBase TableHeader1
        {
            get => tableHeader1 ?? (tableHeader1 = new ReportStyleBase());
            set => tableHeader1 = value;
        }

        public ReportStyleBase TableHeader2
        {
            get => tableHeader2 ?? (tableHeader2 = new ReportStyleBase());
            set => tableHeader2 = value;
        }

        public ReportStyleBase TableFooter1
        {
            get => tableFooter1 ?? (tableFooter1 = new ReportStyleBase());
            set => tableFooter1 = value;
        }

        public ReportStyleBase TableFooter2
        {
            get => tableFooter2 ?? (tableFooter2 = new ReportStyleBase());
            set => tableFooter2 = value;
        }

        public ReportStyleBase TableCell1
        {
            get => tableCell1 ?? (tableCell1 = new ReportStyleBase());
            set => tableCell1 = value;
        }

        /// <summary>
        /// Every child property follows this pattern. A new child style needs a field plus a
        /// property with this getter, and the helper's reflection then includes it without further
        /// changes.
        /// </summary>
        public ReportStyleBase TableCell2
        {
            get => tableCell2 ?? (tableCell2 = new ReportStyleBase());
            set => tableCell2 = value;
        }
    }
}
