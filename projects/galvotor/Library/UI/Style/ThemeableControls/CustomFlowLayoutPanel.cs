using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A top-down flow panel. With AutoHeight its height follows its visible children, so it can
    /// sit in a scrolling parent without a scroll bar of its own; the width stays as laid out.
    /// </summary>
    public class CustomFlowLayoutPanel : FlowLayoutPanel
    {
        private bool _autoHeight;

        public CustomFlowLayoutPanel()
        {
            this.FlowDirection = FlowDirection.TopDown;
            this.WrapContents = false;
        }

        [DefaultValue(false)]
        public bool AutoHeight
        {
            get
            {
                return _autoHeight;
            }
            set
            {
                _autoHeight = value;
                PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            if (_autoHeight)
            {
                // Example: children ending at 120 and 180 with a bottom padding of 3 give 183 plus
                // the last child's bottom margin.
                var visible = Controls.Cast<Control>().Where(c => c.Visible).ToList();
                int height = visible.Count == 0 ? 0 : visible.Max(c => c.Bottom + c.Margin.Bottom);
                height = System.Math.Max(height + Padding.Bottom, MinimumSize.Height);
                if (Height != height)
                {
                    Height = height;
                }
            }
        }
    }
}
