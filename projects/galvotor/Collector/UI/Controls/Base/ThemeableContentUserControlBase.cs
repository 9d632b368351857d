namespace galvotor.Collector.UI.Controls.Base {
    #region

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using galvotor.Collector.UI.Utils;
    using galvotor.Library.BaseObjects;
    using galvotor.Library.Language.Objects;
    using galvotor.Library.UI.Style;
    using galvotor.Library.UI.Style.ThemeableControls;

    #endregion

    /// <summary>
    ///     The Content User Control Base.
    /// </summary>
    public class ThemeableContentUserControlBase : ThemeableUserControlBase {
        #region Fields

        /// <summary>
        ///     Whether the save and cancel buttons are visible.
        /// </summary>
        private Boolean saveCancelButtonsVisible;

        /// <summary>
        ///     The save button text.
        /// </summary>
        private ILocalizedString saveButtonText;

        /// <summary>
        ///     The cancel button text.
        /// </summary>
        private ILocalizedString cancelButtonText;

        /// <summary>
        ///     The caption.
        /// </summary>
        private ILocalizedString caption;

        /// <summary>
        ///     The components.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        ///     The themeable label.
        /// </summary>
        private ThemeableLabel themeableLabel;

        /// <summary>
        ///     The themeable cancel button.
        /// </summary>
        private ThemeableButton themeableButtonCancel;

        /// <summary>
        ///     The themeable save button.
        /// </summary>
        private ThemeableButton themeableButtonSave;

        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="ThemeableContentUserControlBase" /> class.
        /// </summary>
        public ThemeableContentUserControlBase() {
            // Must run before the text setters below, because their update helpers use the buttons
            // created here.
            this.InitializeComponent();
            // Default localized button texts. Callers may replace them through SaveButtonText and
            // CancelButtonText.
            this.SaveButtonText = new LocalizedString<LanguageItems>( x => x.ThemeableContentUserControlBaseSaveButtonText );
            this.CancelButtonText = new LocalizedString<LanguageItems>( x => x.ThemeableContentUserControlBaseCancelButtonText );
        }

        #region Events

        /// <summary>
        ///     The cancel click event handler. It's called when the user click in the no button.
        /// </summary>
        public event EventHandler CancelClick;

        /// <summary>
        ///     The save click event handler. It's called when the user click in the Yes button.
        /// </summary>
        public event EventHandler SaveClick;

        /// <summary>
        ///     The event handler to be called to request new content.
        /// </summary>
        public event EventHandler<ContentRequestEventArgs> ContentRequest;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public virtual Boolean IsDirty {
            // The base always reports no unsaved changes. Derived controls override this to report
            // their own state.
            get {
                return false;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [save cancel buttons visible].
        /// </summary>
        /// <value><c>true</c> if [save cancel buttons visible]; otherwise, <c>false</c>.</value>
        public virtual Boolean SaveCancelButtonsVisible {
            get {
                return this.saveCancelButtonsVisible;
            }

            set {
                // The field keeps the requested state, because a button's Visible reads false
                // while the control's parent is hidden. Both buttons start hidden until this is
                // set to true.
                this.saveCancelButtonsVisible = value;
                this.themeableButtonSave.Visible = value;
                this.themeableButtonCancel.Visible = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [save button enabled].
        /// </summary>
        /// <value><c>true</c> if [save button enabled]; otherwise, <c>false</c>.</value>
        public virtual Boolean SaveButtonEnabled {
            get {
                return this.themeableButtonSave.Enabled;
            }

            set {
                // Re-enters the setter on the UI thread. Invoke is synchronous, so the button is
                // updated before the setter returns.
                if ( this.themeableButtonSave.InvokeRequired ) {
                    this.themeableButtonSave.Invoke( new MethodInvoker( () => { this.SaveButtonEnabled = value; } ) );
                    return;
                }

                this.themeableButtonSave.Enabled = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [cancel button enabled].
        /// </summary>
        /// <value><c>true</c> if [cancel button enabled]; otherwise, <c>false</c>.</value>
        public virtual Boolean CancelButtonEnabled {
            get {
                return this.themeableButtonCancel.Enabled;
            }

            set {
                // Same marshalling as SaveButtonEnabled.
                if ( this.themeableButtonCancel.InvokeRequired ) {
                    this.themeableButtonCancel.Invoke( new MethodInvoker( () => { this.CancelButtonEnabled = value; } ) );
                    return;
                }

                this.themeableButtonCancel.Enabled = value;
            }
        }

        /// <summary>
        ///     Gets or sets the save button text.
        /// </summary>
        /// <value>The save button text.</value>
        public ILocalizedString SaveButtonText {
            get {
                return this.saveButtonText;
            }

            set {
                this.saveButtonText = value;
                // The new text shows at once in the currently selected language.
                this.UpdateThemeableButtonSave();
            }
        }

        /// <summary>
        ///     Gets or sets the cancel button text.
        /// </summary>
        /// <value>The cancel button text.</value>
        public ILocalizedString CancelButtonText {
            get {
                return this.cancelButtonText;
            }

            set {
                this.cancelButtonText = value;
                this.UpdateThemeableButtonCancel();
            }
        }

        /// <summary>
        ///     Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public ILocalizedString Caption {
            get {
                return this.caption;
            }

            set {
                this.caption = value;
                this.UpdateThemeableLabel();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Updates the language.
        /// </summary>
        protected override void UpdateLanguage() {
            // The label and both buttons are created together in InitializeComponent. So this one
            // check moves the whole refresh onto their thread.
            if ( this.themeableButtonCancel.InvokeRequired ) {
                this.themeableButtonCancel.Invoke( new MethodInvoker( this.UpdateLanguage ) );
                return;
            }

            // The texts are refreshed after the base update. Each goes through its own helper,
            // which tolerates a null text.
            base.UpdateLanguage();

            this.UpdateThemeableLabel();
            this.UpdateThemeableButtonSave();
            this.UpdateThemeableButtonCancel();
        }

        /// <summary>
        ///     Updates the themeable button cancel.
        /// </summary>
        private void UpdateThemeableButtonCancel() {
            if ( this.themeableButtonCancel.InvokeRequired ) {
                this.themeableButtonCancel.Invoke( new MethodInvoker( this.UpdateThemeableButtonCancel ) );
                return;
            }

            // A null CancelButtonText gives the button a null Text instead of throwing.
            this.themeableButtonCancel.Text = this.cancelButtonText?.GetString( this.SelectedLanguage );
        }

        /// <summary>
        ///     Updates the themeable button save.
        /// </summary>
        private void UpdateThemeableButtonSave() {
            if ( this.themeableButtonSave.InvokeRequired ) {
                this.themeableButtonSave.Invoke( new MethodInvoker( this.UpdateThemeableButtonSave ) );
                return;
            }

            this.themeableButtonSave.Text = this.saveButtonText?.GetString( this.SelectedLanguage );
        }

        /// <summary>
        ///     Updates the themeable label.
        /// </summary>
        private void UpdateThemeableLabel() {
            // This has no thread check of its own, so Caption must be set on the UI thread.
            // UpdateLanguage has already marshalled before it calls this.
            this.themeableLabel.Text = this.caption?.GetString( this.SelectedLanguage );
        }

        /// <summary>
        ///     Called when [content request].
        /// </summary>
        /// <param name="newContent">
        ///     The new content.
        /// </param>
        protected void OnContentRequest( Control newContent ) {
            // New arguments are built on every call. Nothing happens when there are no
            // subscribers.
            this.ContentRequest?.Invoke( this, new ContentRequestEventArgs( newContent ) );
        }

        /// <summary>
        ///     Called when [cancel click].
        /// </summary>
        protected virtual void OnCancelClick() {
            // Virtual, so derived controls can act before or instead of raising CancelClick.
            this.CancelClick?.Invoke( this, EventArgs.Empty );
        }

        /// <summary>
        ///     Called when [save click].
        /// </summary>
        protected virtual void OnSaveClick() {
            this.SaveClick?.Invoke( this, EventArgs.Empty );
        }

        /// <summary>
        ///     Handles the Click event of the ThemeableButtonCancel control.
        /// </summary>
        /// <param name="sender">
        ///     The source of the event.
        /// </param>
        /// <param name="e">
        ///     The <see cref="EventArgs" /> instance containing the event data.
        /// </param>
        private void ThemeableButtonCancel_Click( object sender, EventArgs e ) {
            // The progress display uses the localized button text as its title. The handler runs
            // synchronously, so the progress covers all of its work. End runs whether the handler
            // returns or throws.
            try {
                ManageProgress.Start( this.cancelButtonText.GetString( this.SelectedLanguage ) );
                this.OnCancelClick();
            }
            finally {
                ManageProgress.End();
            }
        }

        /// <summary>
        ///     Handles the Click event of the ThemeableButtonSave control.
        /// </summary>
        /// <param name="sender">
        ///     The source of the event.
        /// </param>
        /// <param name="e">
        ///     The <see cref="EventArgs" /> instance containing the event data.
        /// </param>
        private void ThemeableButtonSave_Click( object sender, EventArgs e ) {
            // Same progress bracketing as the cancel button.
            try {
                ManageProgress.Start( this.saveButtonText.GetString( this.SelectedLanguage ) );
                this.OnSaveClick();
            }
            finally {
                ManageProgress.End();
            }
        }

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources;
        ///     <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose( Boolean disposing ) {
            // Nothing in InitializeComponent assigns components, so it may still be null here.
            if ( disposing && this.components != null ) {
                this.components.Dispose();
            }

            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.themeableLabel = new ThemeableLabel();
            this.themeableButtonCancel = new ThemeableButton();
            this.themeableButtonSave = new ThemeableButton();
            this.SuspendLayout();
            // 
            // themeableLabel
            // 
            this.themeableLabel.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Left ) | AnchorStyles.Right ) ) );
            this.themeableLabel.AutoSize = true;
            this.themeableLabel.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel.Font = new System.Drawing.Font( "Segoe UI", 12F );
            this.themeableLabel.FontStyle = FontStyleEnum.Heading2;
            this.themeableLabel.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel.Location = new System.Drawing.Point( 20, 20 );
            this.themeableLabel.MinimumSize = new System.Drawing.Size( 100, 32 );
            this.themeableLabel.Name = "themeableLabel";
            this.themeableLabel.Size = new System.Drawing.Size( 129, 32 );
            this.themeableLabel.TabIndex = 5;
            this.themeableLabel.Text = "ThemeableLabel";
            this.themeableLabel.UseMnemonic = false;
            // 
            // themeableButtonCancel
            // 
            this.themeableButtonCancel.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
            this.themeableButtonCancel.FlatStyle = FlatStyle.Flat;
            this.themeableButtonCancel.Font = new System.Drawing.Font( "Segoe UI", 10F );
            this.themeableButtonCancel.FontStyle = FontStyleEnum.Normal;
            this.themeableButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.themeableButtonCancel.Location = new System.Drawing.Point( 591, 410 );
            this.themeableButtonCancel.Name = "themeableButtonCancel";
            this.themeableButtonCancel.Size = new System.Drawing.Size( 120, 32 );
            this.themeableButtonCancel.TabIndex = 7;
            this.themeableButtonCancel.Text = "themeableButtonCancel";
            this.themeableButtonCancel.UseCompatibleTextRendering = true;
            this.themeableButtonCancel.UseVisualStyleBackColor = true;
            this.themeableButtonCancel.Visible = false;
            this.themeableButtonCancel.Click += new EventHandler( this.ThemeableButtonCancel_Click );
            // 
            // themeableButtonSave
            // 
            this.themeableButtonSave.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
            this.themeableButtonSave.FlatStyle = FlatStyle.Flat;
            this.themeableButtonSave.Font = new System.Drawing.Font( "Segoe UI", 10F );
            this.themeableButtonSave.FontStyle = FontStyleEnum.Normal;
            this.themeableButtonSave.ForeColor = System.Drawing.Color.Black;
            this.themeableButtonSave.Location = new System.Drawing.Point( 465, 410 );
            this.themeableButtonSave.Name = "themeableButtonSave";
            this.themeableButtonSave.Size = new System.Drawing.Size( 120, 32 );
            this.themeableButtonSave.TabIndex = 8;
            this.themeableButtonSave.Text = "themeableButtonSave";
            this.themeableButtonSave.UseCompatibleTextRendering = true;
            this.themeableButtonSave.UseVisualStyleBackColor = true;
            this.themeableButtonSave.Visible = false;
            this.themeableButtonSave.Click += new EventHandler( this.ThemeableButtonSave_Click );
            // 
            // ThemeableContentUserControlBase
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add( this.themeableButtonCancel );
            this.Controls.Add( this.themeableButtonSave );
            this.Controls.Add( this.themeableLabel );
            this.Font = new System.Drawing.Font( "Segoe UI", 12F );
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new Padding( 0 );
            this.Name = "ThemeableContentUserControlBase";
            this.Size = new System.Drawing.Size( 725, 462 );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion
    }
}
