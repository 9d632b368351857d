// Stand-in for DevExpress (DevExpress.XtraEditors.Repository editor settings and DevExpress.XtraEditors.Controls), written from the project's callers.
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a cell/value editor; the subclasses name the kind of editor (text, date, number).</summary>
    public class RepositoryItem
    {
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemDateEdit : RepositoryItem
    {
    }

    public class RepositoryItemSpinEdit : RepositoryItem
    {
    }

    /// <summary>Settings of a ProgressBarControl; a change repaints the bar.</summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        private ProgressViewStyle _progressViewStyle;
        private Color _startColor = SystemColors.Highlight;
        private Color _endColor = SystemColors.Highlight;

        internal System.Action Changed;

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public ProgressViewStyle ProgressViewStyle
        {
            get => _progressViewStyle;
            set { _progressViewStyle = value; Changed?.Invoke(); }
        }

        /// <summary>Colour at the left end of the bar; it blends into EndColor at the right.</summary>
        public Color StartColor
        {
            get => _startColor;
            set { _startColor = value; Changed?.Invoke(); }
        }

        public Color EndColor
        {
            get => _endColor;
            set { _endColor = value; Changed?.Invoke(); }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Solid fills the bar; Broken draws it as separate blocks.</summary>
    public enum ProgressViewStyle
    {
        Solid,
        Broken
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        Style3D
    }

    /// <summary>Drawing style of a control: Flat draws a single-line border, Style3D a sunken one.</summary>
    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Style3D;

        /// <summary>True ignores Style and draws the default (sunken) border.</summary>
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}
