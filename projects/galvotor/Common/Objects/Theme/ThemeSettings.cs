namespace galvotor.Common.Objects.Theme
{
    /// <summary>
    /// The settings of a theme as the portal delivers them (the JSON content of the theme): its
    /// name and colours, each as an HTML colour such as "#1F3A5F".
    /// </summary>
    public class ThemeSettings
    {
        public string Name { get; set; }

        public string HeaderBackColor { get; set; }

        public string FooterBackColor { get; set; }

        public string ContentBackColor { get; set; }

        public string ForeColor { get; set; }

        public string ColorHeading1 { get; set; }
    }
}
