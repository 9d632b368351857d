using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Localization;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.UI.Helpers;
using System;
using System.Windows.Forms;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// Button displaing the Lock-State of the settings.
    /// On click on that Button, the settings unlock is requested / or settings are locked again.
    /// </summary>
    public class UnlockSettingsButton : ThemeableButton, ILocalizable
    {
        /// <summary>
        /// Backing delegate for UnlockSettingsChanged, changed only through the lock-free add and
        /// remove accessors.
        /// </summary>
        private EventHandler<UnlockSettingsEventArgs> _UnlockSettingsChanged;
        private IContractService _contractService;
        private string _selectedLanguage;
        private LanguageItems _languageItems;
        private System.Windows.Forms.Timer _tmr;
        /// <summary>
        /// Null means no service or no reading yet; a change is raised only when moving to a known
        /// true or false state that differs from this.
        /// </summary>
        private bool? _lastLockState;

        #region CTor

        /// <summary>
        /// Creates a new instance of <see cref="UnlockSettingsButton"/>
        /// </summary>
        public UnlockSettingsButton() : base()
        {
            // Loads the language items before the first caption is set, because the caption code
            // reads them.
            this.UpdateLanguage();
            this._tmr = new Timer();
            this._tmr.Tick += this.Tmr_Tick;
            // Polls the lock state every 200 ms on the UI thread, since no change notification
            // from the service is used.
            this._tmr.Interval = 200;
            this._tmr.Start();
            // Passing false stores the first state without raising UnlockSettingsChanged, so
            // subscribers see only real changes.
            this.SetCaptionAccordingToState(false);
        }

        /// <summary>
        /// Creates a new instance of <see cref="UnlockSettingsButton"/>
        /// with a preset of the <see cref="ContractService"/>.
        /// </summary>
        /// <param name="contractService">The needed ContractService.</param>
        public UnlockSettingsButton(IContractService contractService) : this()
        {
            // Language items and the polling timer are set up by the parameterless constructor;
            // the setter stores the first state without raising UnlockSettingsChanged.
            this.ContractService = contractService;
        }

        #endregion

        #region Events

        /// <summary>
        /// Invoked when the unlock state of the settings changed.
        /// </summary>
        public event EventHandler<UnlockSettingsEventArgs> UnlockSettingsChanged
        {
            add
            {
                EventHandler<UnlockSettingsEventArgs> previousHandler;
                EventHandler<UnlockSettingsEventArgs> currentHandler = this._UnlockSettingsChanged;
                // Compare-and-swap loop: if another thread replaced the delegate between reading
                // and writing, retry with the newer value so no subscriber is lost.
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<UnlockSettingsEventArgs> newHandler = (EventHandler<UnlockSettingsEventArgs>)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this._UnlockSettingsChanged, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler<UnlockSettingsEventArgs> previousHandler;
                EventHandler<UnlockSettingsEventArgs> currentHandler = this._UnlockSettingsChanged;
                // Same retry loop as add, so a concurrent add or remove is not overwritten.
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<UnlockSettingsEventArgs> newHandler = (EventHandler<UnlockSettingsEventArgs>)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this._UnlockSettingsChanged, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The used <see cref="IContractService"/>.
        /// </summary>
        public IContractService ContractService
        {
            get => this._contractService;
            set
            {
                this._contractService = value;
                // Caption is refreshed for the new service without raising the changed event.
                this.SetCaptionAccordingToState(false);
            }
        }

        /// <summary>
        /// The user-selected language. Setting this parameter will directly
        /// provoke the control to update any text accordingly.
        /// </summary>
        public string SelectedLanguage
        {
            get
            {
                // Resolved lazily from the global language code and then cached, so later global
                // changes are not picked up.
                if(this._selectedLanguage == null)
                {
                    this._selectedLanguage = LanguageSetter.GlobalLanguageCode;
                }
                return this._selectedLanguage;
            }
            set
            {
                this._selectedLanguage = value;
                this.UpdateLanguage();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Should be overridden in sub-classes to update texts according to a new-selected language.
        /// </summary>
        protected virtual void UpdateLanguage()
        {
            this._languageItems = LanguageManager.Language<LanguageItems>(this.SelectedLanguage);
            this.SetCaptionAccordingToState();
        }

        #endregion

        #region Helper-Members

        private void Tmr_Tick(object sender, EventArgs e)
        {
            this.SetCaptionAccordingToState(true);
        }

        /// <summary>
        /// Checks for a new unlock state of the settings, optionally raises <see cref="UnlockSettingsChanged"/>
        /// on a change, and updates the caption.
        /// </summary>
        private void SetCaptionAccordingToState(bool invokeChangedState)
        {
            bool? newState = this._contractService?.AreSettingsUnLocked;
            // With no service the state is cleared to null, so the next known state counts as a
            // change.
            if(newState.HasValue == false)
            {
                this._lastLockState = newState;
            }
            else
            {
                if(this._lastLockState != newState)
                {
                    this._lastLockState = newState;
                    if(invokeChangedState)
                    {
                        // Cast is valid because newState has a value in this branch.
                        this.OnUnlockSettingsChanged((bool)this._lastLockState);
                    }
                }
            }
            this.SetCaptionAccordingToState();
        }
        
        private void SetCaptionAccordingToState()
        {
            // Marshals to the UI thread, since Text may only be set on the thread that created the
            // handle.
            if(this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(InvokeSetCaptionAccordingToState));
            }
            else
            {
                // "?" means no service is set yet, so the lock state is unknown.
                if(this._contractService == null)
                {
                    this.Text = "?";
                }
                else
                {
                    // The caption names the action a click performs: lock when unlocked, unlock
                    // when locked.
                    if(this._contractService.AreSettingsUnLocked)
                    {
                        this.Text = this._languageItems.UnlockSettingsButtonLockCaption;
                    }
                    else
                    {
                        this.Text = this._languageItems.UnlockSettingsButtonUnlockCaption;
                    }
                }
            }
        }

        /// <summary>
        /// Called when a left-click was performed onto this control. Either requests an settings unlock when settings
        /// are currently locked, or locks all settings again when the settings are currently unlocked.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnClick(EventArgs e)
        {
            string messageForState = null;
            try
            {
                // The progress display is always ended in finally, even if the service call
                // throws.
                ManageProgress.Start(this.Text);
                // Without a contract service there is nothing to lock or unlock.
                if(this._contractService == null)
                {
                }
                else if(this._contractService.AreSettingsUnLocked)
                {
                    messageForState = SettingsUnlockHelper.LockSettings(this._contractService, this.SelectedLanguage);
                }
                else
                {
                    messageForState = SettingsUnlockHelper.RequestSettingsUnlock(this._contractService, this.SelectedLanguage);
                }
                // Passing true raises UnlockSettingsChanged right after a click, instead of
                // waiting for the next timer tick.
                this.SetCaptionAccordingToState(true);
            }
            finally
            {
                ManageProgress.End();
            }

            // The message box is shown only after the progress display has ended, so the two do
            // not overlap.
            if(string.IsNullOrWhiteSpace(messageForState) == false)
            {
                MessageBox.Show(messageForState);
            }

            base.OnClick(e);
        }

        protected override void InitLayout()
        {
            base.InitLayout();
            // Reloads the texts once the control is placed in its container.
            this.UpdateLanguage();
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && this._tmr != null)
            {
                this._tmr.Stop();
                this._tmr.Tick -= this.Tmr_Tick;
                this._tmr.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InvokeSetCaptionAccordingToState()
        {
            this.SetCaptionAccordingToState();
        }
        protected void OnUnlockSettingsChanged(bool areSettingsUnLocked)
        {
            this._UnlockSettingsChanged?.Invoke(this, new UnlockSettingsEventArgs(areSettingsUnLocked));
        }
        #endregion

    }
}
