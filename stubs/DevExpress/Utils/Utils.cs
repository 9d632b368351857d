// Stand-in for DevExpress (DevExpress.Utils: appearance, alignment, format and label-click types), written from the project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Three-state option: Default leaves the control's own behaviour.</summary>
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Colours and text options of a grid/tree element; Color.Empty leaves the control's colour.</summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    /// <summary>How cell values are turned into text: a .NET format string such as "yyyy/MM/dd".</summary>
    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;

        internal string Format(object value)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(FormatString) && value is IFormattable formattable) return formattable.ToString(FormatString, null);
            return Convert.ToString(value);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Puts an appearance onto a WinForms cell style.</summary>
    internal static class AppearancePainter
    {
        public static void Apply(DevExpress.Utils.AppearanceObject appearance, DataGridViewCellStyle style)
        {
            if (!appearance.BackColor.IsEmpty) style.BackColor = appearance.BackColor;
            if (!appearance.ForeColor.IsEmpty) style.ForeColor = appearance.ForeColor;
        }

        public static DataGridViewContentAlignment ToContentAlignment(DevExpress.Utils.HorzAlignment alignment)
        {
            switch (alignment)
            {
                case DevExpress.Utils.HorzAlignment.Center: return DataGridViewContentAlignment.MiddleCenter;
                case DevExpress.Utils.HorzAlignment.Far: return DataGridViewContentAlignment.MiddleRight;
                case DevExpress.Utils.HorzAlignment.Near: return DataGridViewContentAlignment.MiddleLeft;
                default: return DataGridViewContentAlignment.NotSet;
            }
        }
    }
}

namespace DevExpress.Utils.Frames
{
    public delegate void LabelInfoItemClickEvent(object sender, LabelInfoItemClickEventArgs e);

    /// <summary>Click on one of the filter control's field entries.</summary>
    public class LabelInfoItemClickEventArgs : EventArgs
    {
    }
}
