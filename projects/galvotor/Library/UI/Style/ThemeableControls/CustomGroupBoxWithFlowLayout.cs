using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A captioned group box whose contents flow top-down: controls added to it go into an inner
    /// CustomFlowLayoutPanel. With AutoHeight the box grows and shrinks with that panel.
    /// </summary>
    public class CustomGroupBoxWithFlowLayout : GroupBox
    {
        private readonly CustomFlowLayoutPanel _flowLayoutPanel;
        private bool _autoHeight;

        public CustomGroupBoxWithFlowLayout(string caption)
        {
            this.Text = caption;
            _flowLayoutPanel = new CustomFlowLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoHeight = true,
                Name = "flowLayoutPanel"
            };
            _flowLayoutPanel.Resize += FlowLayoutPanel_Resize;
            base.Controls.Add(_flowLayoutPanel);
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
                FitHeight();
            }
        }

        /// <summary>
        /// Controls added to the box are moved into the flow panel.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (_flowLayoutPanel != null && e.Control != _flowLayoutPanel)
            {
                _flowLayoutPanel.Controls.Add(e.Control);
            }
        }

        private void FlowLayoutPanel_Resize(object sender, EventArgs e)
        {
            FitHeight();
        }

        /// <summary>
        /// The box is as high as the panel plus the caption row and the box's padding.
        /// </summary>
        private void FitHeight()
        {
            if (_autoHeight)
            {
                int height = _flowLayoutPanel.Height + DisplayRectangle.Top + Padding.Bottom + 3;
                if (Height != height)
                {
                    Height = height;
                }
            }
        }
    }
}
