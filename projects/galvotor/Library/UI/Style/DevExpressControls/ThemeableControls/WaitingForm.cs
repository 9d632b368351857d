/*
 * A DevExpress wait form that shows a title, a weighted progress bar, an "x of y" counter and the
 * current action, all driven by commands sent through SplashScreenManager. The static Start method
 * shows the form, subscribes the static handlers to the ManageProgress events and sends
 * Initialize; each handler turns an event into a command that ProcessCommand dispatches to an
 * instance method. Initialize lays a half-transparent gray form over the parent form and lifts the
 * wait form above it whenever the parent or the overlay gets focus. Stop detaches the handlers,
 * removes the overlay and closes the form. When DoNotShowWaitingFormDevExpress is set, the
 * constructor skips building the controls and the command and progress methods return at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;
using galvotor.Library.BaseObjects;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableForms;
using galvotor.Library.UI.Style.Theme;
using Size = System.Drawing.Size;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public class WaitingForm : DevExpress.XtraWaitForm.WaitForm, IThemeable
    {
        /// <summary>
        /// The type of arg depends on the command: Initialize takes an object[] of title, item
        /// list, parent form and theme; StartItem, EndItem and SetCurrentAction take a string;
        /// SetItems takes a list; Stop takes no argument.
        /// </summary>
        public enum SplashScreenCommand
        {
            Initialize,
            StartItem,
            EndItem,
            Stop,
            SetItems,
            SetCurrentAction
        }

        #region Fields

        /// <summary>
        /// Each item's Weight is its share of the summed last run times; it sets how far the bar
        /// moves when EndItem names that item.
        /// </summary>
        List<ProgressElements> _itemList = new List<ProgressElements>();
        /// <summary>
        /// This holds the sum of all items' last durations in seconds and is the divisor for their
        /// weights.
        /// </summary>
        double _maxTicks = 0.0;
        /// <summary>
        /// This counts EndItem calls for the progress label, including calls with names that match
        /// no item.
        /// </summary>
        int _actualPosition = 0;
        /// <summary>
        /// This gray overlay over the parent exists only between ShowDimmingOverlay and
        /// CloseDimmingOverlay and is null outside that span.
        /// </summary>
        Form _darkFormBehind;
        Form _parentForm;
        private ITheme _theme;
        private IContainer components;
        private ThemeableLabel lblTopic;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private ThemeableLabel lblProgress;
        private Label lblCurrentAction;
        private PictureBox pictureBox1;
        private Panel panel1;

        #endregion // Fields

        #region Constructors

        public WaitingForm()
        {
            // With this setting on, no controls are created, so every later method that touches
            // them has to return before doing so.
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            InitializeComponent();
            // Any pixels in the form's own back color are drawn transparent.
            TransparencyKey = this.BackColor;
        }

        #endregion // Constructors

        #region Overrides

        public override void ProcessCommand(Enum cmd, object arg)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            base.ProcessCommand(cmd, arg);
            // Any other enum type sent here throws.
            switch ((SplashScreenCommand)cmd)
            {
                case SplashScreenCommand.Initialize:
                    // The Initialize argument must hold the title, the item list, the parent form
                    // and the theme in exactly this order.
                    object[] parameters = (object[])arg;
                    Initialize((string)parameters[0], (List<ProgressElements>)parameters[1], parameters[2], (ITheme)parameters[3]);
                    break;
                case SplashScreenCommand.StartItem:
                    StartItem((string)arg);
                    break;
                case SplashScreenCommand.EndItem:
                    EndItem((string)arg);
                    break;
                case SplashScreenCommand.Stop:
                    DetachFromParent();
                    break;
                case SplashScreenCommand.SetItems:
                    SetItems((List<ProgressElements>)arg);
                    break;
                case SplashScreenCommand.SetCurrentAction:
                    SetCurrentAction((string)arg);
                    break;
            }
        }

        /// <summary>
        /// This runs on the parent's thread through _parentForm.Invoke; it creates the overlay,
        /// shows it owned by the parent and sizes it over the parent.
        /// </summary>
        private void ShowDimmingOverlay()
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            _darkFormBehind = new ThemeableFormBase();
            _darkFormBehind.BackColor = Color.Gray;

            _darkFormBehind.Opacity = 0.75;
            _darkFormBehind.ShowInTaskbar = false;

            // A newly created form is not visible yet, so the overlay is always shown here, and it
            // is owned by the parent form.
            if (_darkFormBehind.Visible == false) _parentForm.Invoke(new MethodInvoker(ShowForm));

            // For example, a parent 1016 pixels wide with a client area 1000 pixels wide gives a
            // border of 8; the overlay is then 1000 pixels wide and 8 pixels shorter than the
            // parent, starts 8 pixels in from the parent's left edge and, starting at the parent's
            // top, covers its title bar.
            int border = (_parentForm.Width - _parentForm.ClientSize.Width)/2;

            _darkFormBehind.FormBorderStyle = FormBorderStyle.None;
            _darkFormBehind.Width = _parentForm.Width - 2*border;
            _darkFormBehind.Height = _parentForm.Height - border;
            _darkFormBehind.Location = new Point(_parentForm.Location.X + border, _parentForm.Location.Y);
            _darkFormBehind.MaximizeBox = false;
            _darkFormBehind.MinimizeBox = false;

            _darkFormBehind.BringToFront();
        }

        /// <summary>
        /// This must run after ShowDimmingOverlay; setting the field to null marks the overlay as
        /// gone.
        /// </summary>
        private void CloseDimmingOverlay()
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            _darkFormBehind.Hide();
            _darkFormBehind.Dispose();
            _darkFormBehind = null;
        }

        #endregion // Overrides

        #region Public methods

        public ITheme Theme { get => _theme; set => _theme = value; }

        /// <summary>
        /// Initializes the splash screen
        /// </summary>
        public void Initialize(string title, List<ProgressElements> itemlist, object parentForm, ITheme theme)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            // The first Initialize call needs a non-null parent, because the Invoke below uses
            // _parentForm.
            if (parentForm != null)
            {
                _parentForm = (Form)parentForm;
                _parentForm.Activated += BringAboveParent;
            }

            // AboveAll keeps the wait form above every other window while it is shown.
            ShowOnTopMode = DevExpress.XtraWaitForm.ShowFormOnTopMode.AboveAll;
            _parentForm.Invoke(new MethodInvoker(ShowDimmingOverlay));
            // The overlay exists only after ShowDimmingOverlay has run, so this subscription must
            // follow it.
            _darkFormBehind.GotFocus += BringAboveParent;

            lblTopic.Text = title;

            // This also resets the counter to zero and recomputes the item weights.
            SetItems(itemlist);

            SuspendLayout();
            PerformLayout();
            ResumeLayout();
            BringToFront();

            Theme = theme;

            // The heading and progress bar settings below come after SetMainTheme, so these
            // explicit values are the ones that remain.
            ThemeSetter.SetMainTheme(this, Theme);

            lblTopic.Font = theme.Heading1;
            lblTopic.BackColor = theme.ColorHeading1;
            lblTopic.ForeColor = theme.NavButtonSelectedForeColor;
            
            progressBarControl1.Properties.LookAndFeel.Style = LookAndFeelStyle.Flat; 
            progressBarControl1.Properties.ProgressViewStyle = ProgressViewStyle.Broken; 
            progressBarControl1.BackColor = Color.Transparent; 
            // This switch stops the shared look and feel from overriding the flat style and the
            // start and end colors set here.
            progressBarControl1.Properties.LookAndFeel.UseDefaultLookAndFeel = false; 
            progressBarControl1.Properties.StartColor = theme.ColorHeading1; 
            progressBarControl1.Properties.EndColor = theme.ColorHeading1; 
        }

        /// <summary>
        /// This undoes Initialize by removing both focus handlers and closing the overlay on the
        /// parent's thread, so Initialize must have run with a parent.
        /// </summary>
        private void DetachFromParent()
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            _parentForm.Activated -= BringAboveParent;
            _darkFormBehind.GotFocus -= BringAboveParent;
            _parentForm.Invoke(new MethodInvoker(CloseDimmingOverlay));
        }

        /// <summary>
        /// This runs when the parent form is activated or the overlay gets focus; setting TopMost
        /// to true and then back to false lifts the wait form above other windows once without
        /// leaving it topmost.
        /// </summary>
        private void BringAboveParent(object sender, EventArgs e)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            Invoke(new MethodInvoker(BringToFront));
            Invoke(new MethodInvoker(SetTopLevelDelegate));
            Invoke(new MethodInvoker(SetTopMostDelegate));
            Invoke(new MethodInvoker(SetNoTopMostDelegate));
        }

        /// <summary>
        /// For example, items with last durations of 2 s, 0 s and 7 s become 2, 1 and 7 s, which
        /// sum to 10, so their weights are 20, 10 and 70. The items passed in are changed in place.
        /// </summary>
        public void SetItems(List<ProgressElements> items)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            _actualPosition = 0;
            _maxTicks = 0.0;

            _itemList = items;

            if (_itemList != null)
            {
                foreach (ProgressElements i in _itemList)
                {
                    // Replacing zero durations with one second gives new items a share and keeps
                    // _maxTicks above zero when the list has items.
                    if (i.LastExecutionDuration.TotalSeconds == 0)
                        i.LastExecutionDuration = new TimeSpan(0, 0, 1);

                    _maxTicks += i.LastExecutionDuration.TotalSeconds;
                }

                foreach (ProgressElements i in _itemList)
                {
                    i.Weight = Convert.ToInt32((i.LastExecutionDuration.TotalSeconds/_maxTicks)*100);
                    // For example, an item of 1 s out of 300 s has a share of 0.33, which rounds
                    // to 0 and is raised to 1 here, so every item still moves the bar.
                    if (i.Weight < 1) i.Weight = 1;
                }
            }

            // Initialize the progress label
            lblProgress.Text = string.Format("Reporting...{0} of {1}", _actualPosition, _itemList?.Count ?? 0);
        }

        public void StartItem(string itemName)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            // Invoke runs the label change on the thread that owns the form.
            Invoke(new MethodInvoker(delegate
                                     {
                                         BringToFront();
                                         lblCurrentAction.Text = itemName;
                                     }));
        }
        public void SetCurrentAction(string text)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            Invoke(new MethodInvoker(delegate
            {
                BringToFront();
                lblCurrentAction.Text = text;
            }));
        }

        public void EndItem(string itemName)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            progressBarControl1.SuspendLayout();

            // The bar only moves when an item has exactly this name; any other name still advances
            // the counter.
            ProgressElements item = _itemList?.Find(delegate(ProgressElements p) { return p.Name == itemName; });
            if (item != null) progressBarControl1.Increment(item.Weight);

            progressBarControl1.ResumeLayout();

            lblProgress.SuspendLayout();

            _actualPosition++;
            lblProgress.Text = string.Format("Reporting...{0} of {1}", _actualPosition, _itemList?.Count ?? 0);
            
            lblProgress.ResumeLayout();
        }

        /// <summary>
        /// The parentForm argument must be a Form. Each Start call must be paired with a Stop call,
        /// which removes these same static handlers.
        /// </summary>
        public static void Start(object parentForm, string title, List<ProgressElements> itemlist, bool sequential, ITheme theme)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            SplashScreenManager.ShowForm((Form)parentForm, typeof(WaitingForm), false, false, false);

            ManageProgress.ProgressElementsSet += SetProgressElements;
            ManageProgress.ItemStarted += ItemStartProcessing;
            ManageProgress.ItemEnded += ItemReadyProcessing;
            ManageProgress.CurrentAction += SetCurrentAction;

            SplashScreenManager.Default.SendCommand(SplashScreenCommand.Initialize, new object[] {title, itemlist, parentForm, theme});
        }

        public static void Stop()
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            ManageProgress.ProgressElementsSet -= SetProgressElements;
            ManageProgress.ItemStarted -= ItemStartProcessing;
            ManageProgress.ItemEnded -= ItemReadyProcessing;
            ManageProgress.CurrentAction -= SetCurrentAction;

            // The Stop command is sent before the form closes, so the overlay is removed and the
            // focus handlers are detached while the form still exists.
            SplashScreenManager.Default.SendCommand(SplashScreenCommand.Stop, null);
            SplashScreenManager.CloseForm(false);
        }

        public static void ItemStartProcessing(object sender, StringEventArgs name)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            // Events with null arguments are ignored, and the static handlers below follow the
            // same rule.
            if (name != null)
            {
                SplashScreenManager.Default.SendCommand(SplashScreenCommand.StartItem, name.Text);
            }
        }

        public static void ItemReadyProcessing(object sender, StringEventArgs name)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            if (name != null)
            {
                SplashScreenManager.Default.SendCommand(SplashScreenCommand.EndItem, name.Text);
            }
        }

        public static void SetProgressElements(object sender, ProgressElementsEventArgs e)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            if (e != null)
            {
                SplashScreenManager.Default.SendCommand(SplashScreenCommand.SetItems, e.ProgressElements);
            }
        }

        public static void SetCurrentAction(object sender, StringEventArgs e)
        {
            if (GalvotorSettings.DoNotShowWaitingFormDevExpress) return;

            if (e != null)
            {
                SplashScreenManager.Default.SendCommand(SplashScreenCommand.SetCurrentAction, e.Text);
            }
        }

        #endregion

        private void ShowForm()
        {
            _darkFormBehind.Show(_parentForm);
        }

        /// <summary>
        /// These small wrappers turn property setters into MethodInvoker delegates that Invoke can
        /// run.
        /// </summary>
        private void SetTopLevelDelegate() => this.SetTopLevel(true);

        private void SetTopMostDelegate() => this.TopMost = true;

        private void SetNoTopMostDelegate() => this.TopMost = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            pictureBox1 = new PictureBox();
            panel1 = new Panel();
            lblCurrentAction = new Label();
            lblProgress = new ThemeableLabel();
            lblTopic = new ThemeableLabel();
            ((ISupportInitialize) (pictureBox1)).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // progressBarControl1
            // 
            progressBarControl1.Anchor = AnchorStyles.None;
            progressBarControl1.Enabled = false;
            progressBarControl1.Location = new Point(38, 83);
            progressBarControl1.Name = "progressBarControl1";
            progressBarControl1.Size = new Size(364, 23);
            progressBarControl1.TabIndex = 1;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.None;
            pictureBox1.Image = galvotor.Library.UI.Style.Properties.Resources.Rotating_Black;
            pictureBox1.Location = new Point(201, 42);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(36, 35);
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.None;
            panel1.BackColor = SystemColors.Window;
            panel1.Controls.Add(pictureBox1);
            panel1.Controls.Add(lblCurrentAction);
            panel1.Controls.Add(lblProgress);
            panel1.Controls.Add(progressBarControl1);
            panel1.Controls.Add(lblTopic);
            panel1.Font = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(436, 197);
            panel1.TabIndex = 1;
            // 
            // lblCurrentAction
            // 
            lblCurrentAction.Anchor = AnchorStyles.None;
            lblCurrentAction.CausesValidation = false;
            lblCurrentAction.Font = new Font("Microsoft Sans Serif", 10F);
            lblCurrentAction.ForeColor = Color.Black;
            lblCurrentAction.Location = new Point(3, 145);
            lblCurrentAction.Name = "lblCurrentAction";
            lblCurrentAction.Size = new Size(430, 32);
            lblCurrentAction.TabIndex = 3;
            lblCurrentAction.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblProgress
            // 
            lblProgress.Anchor = AnchorStyles.None;
            lblProgress.BackColor = Color.Transparent;
            lblProgress.CausesValidation = false;
            lblProgress.Font = new Font("Microsoft Sans Serif", 12F);
            lblProgress.FontStyle = FontStyleEnum.Heading2;
            lblProgress.ForeColor = Color.Black;
            lblProgress.Location = new Point(3, 112);
            lblProgress.Name = "lblProgress";
            lblProgress.Size = new Size(430, 33);
            lblProgress.TabIndex = 2;
            lblProgress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblTopic
            // 
            lblTopic.Anchor = AnchorStyles.None;
            lblTopic.BackColor = SystemColors.Highlight;
            lblTopic.Enabled = true;
            lblTopic.Font = new Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            lblTopic.ForeColor = Color.Black;
            lblTopic.Location = new Point(0, 0);
            lblTopic.Name = "lblTopic";
            lblTopic.Size = new Size(436, 32);
            lblTopic.TabIndex = 0;
            lblTopic.Text = "Please wait";
            lblTopic.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // WaitingForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(436, 196);
            Controls.Add(panel1);
            Name = "WaitingForm";
            ((ISupportInitialize) (pictureBox1)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
