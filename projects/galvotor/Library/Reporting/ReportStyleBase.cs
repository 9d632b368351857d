namespace galvotor.Library.Reporting
{
    /// <summary>
    /// One style level with the seven font values; every value starts unset (null) and then
    /// inherits from the level above.
    /// </summary>
    public class ReportStyleBase : IReportStyleBase
    {
        public ReportStyleBase()
        {
        }

        public bool? FontBold { get; set; }

        public bool? FontItalic { get; set; }

        public string FontName { get; set; }

        public double? FontSize { get; set; }

        public bool? FontStrikeout { get; set; }

        public bool? FontUnderline { get; set; }

        public string FontForegroundColor { get; set; }
    }
}
