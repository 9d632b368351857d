// Stand-in for DevExpress (DevExpress.XtraEditors.ProgressBarControl and TreeListLookUpEdit), written from the project's callers.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A progress bar from 0 to 100, painted in Properties.StartColor blending into EndColor.</summary>
    public class ProgressBarControl : Control
    {
        private int _position;

        public ProgressBarControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Properties.Changed = Invalidate;
        }

        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();

        /// <summary>Moves the bar on by the amount, up to 100.</summary>
        public void Increment(int value)
        {
            // The range is fixed at 0 to 100 in this stub; DevExpress takes the bounds from
            // Properties.Minimum and Properties.Maximum.
            _position = Math.Max(0, Math.Min(100, _position + value));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            var flat = !Properties.LookAndFeel.UseDefaultLookAndFeel && Properties.LookAndFeel.Style == LookAndFeelStyle.Flat;
            if (flat) e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
            else ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);

            var inner = Rectangle.Inflate(ClientRectangle, -2, -2);
            var filled = new Rectangle(inner.X, inner.Y, inner.Width * _position / 100, inner.Height);
            if (filled.Width <= 0 || inner.Width <= 0 || inner.Height <= 0) return;
            using (var brush = new LinearGradientBrush(inner, Properties.StartColor, Properties.EndColor, LinearGradientMode.Horizontal))
            {
                if (Properties.ProgressViewStyle != ProgressViewStyle.Broken)
                {
                    e.Graphics.FillRectangle(brush, filled);
                    return;
                }

                var block = Math.Max(4, inner.Height * 2 / 3);
                for (var x = filled.X; x < filled.Right; x += block + 2)
                    e.Graphics.FillRectangle(brush, new Rectangle(x, filled.Y, Math.Min(block, filled.Right - x), filled.Height));
            }
        }
    }

    /// <summary>A drop-down editor for picking a value; shown as a drop-down list.</summary>
    public class TreeListLookUpEdit : ComboBox
    {
        public TreeListLookUpEdit()
        {
            // In this stub the editor is a plain WinForms drop-down list, while the DevExpress
            // editor shows a tree list in its drop-down.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }
}
