namespace galvotor.Library.UI.Style.Controls {
    using System.Windows.Forms;

    /// <summary>
    ///     The panel with a table layout.
    /// </summary>
    public class DoubleBufferTableLayoutPanel : TableLayoutPanel {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DoubleBufferTableLayoutPanel"/> class.
        /// </summary>
        public DoubleBufferTableLayoutPanel() {
            // With all painting done in WM_PAINT into an off-screen buffer, the panel's own
            // redraws do not flicker.
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
        }

        #endregion

        #region Static Fields

        /// <summary>
        ///     The composited extended window style.
        /// </summary>
        public static int WS_EX_COMPOSITED = 0x02000000;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the create params.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams prms = base.CreateParams;
                // Makes Windows double-buffer the panel together with its child controls, which
                // the control styles alone do not reach. It takes effect when the window handle is
                // created.
                prms.ExStyle |= WS_EX_COMPOSITED;
                return prms;
            }
        }

        #endregion
    }
}
