/*
 * Shows a progress splash over a parent form while a long job runs, driven by ManageProgress
 * events. Start creates the single static instance, centres it, initialises it on the parent's UI
 * thread, shows it and subscribes the static handlers; each handler forwards to ProcessCommand,
 * which dispatches to StartItem, EndItem, SetItems or SetCurrentAction. Those methods update
 * counters on the calling thread and post label and progress-bar changes to the parent's thread
 * with BeginInvoke. Initialize also lays a grey translucent overlay over the parent, and Stop
 * unsubscribes, removes the overlay and closes the splash, clearing the instance so the next Start
 * builds a new one.
 */
using galvotor.Library.BaseObjects;
using galvotor.Library.OffSiteEnvironment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.Library.UI.SplashScreen {

    #region Splash Screen

    public partial class SplashScreen : Form {
        /// <summary>
        /// Current work list; SetItems replaces it and rewrites each element's
        /// LastExecutionDuration and Weight in place.
        /// </summary>
        private List<ProgressElements> items = new List<ProgressElements>();
        /// <summary>
        /// The one live splash that all static methods act on; it is null before Start and again
        /// after DestroySplashScreen.
        /// </summary>
        private static SplashScreen sws;

        /// <summary>
        /// Grey, 75% opaque overlay owned by the parent, created in attachFormModal and hidden and
        /// disposed in HideAndDisposeFormModal.
        /// </summary>
        private static Form formModal;
        private Form parent;
        /// <summary>
        /// Status text that the item-state label shows, either alone or after the processed count.
        /// </summary>
        private string currentAction = String.Empty;

        public SplashScreen() {
            // With the setting on, the controls are never created, so the other instance methods
            // return at once to avoid touching them.
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            this.InitializeComponent();
        }

        private Form FormParent()
        {
            return parent;
        }

        private void FormParent(Form value)
        {
            parent = value;
        }

        public void Initialize(string title, List<ProgressElements> itemlist, object parentForm) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            if (parentForm != null) {
                FormParent((Form)parentForm);
                // Each activation of the parent pulls the splash back above it.
                FormParent().Activated += parent_Activated;
            }

            // Builds the overlay on the parent's thread, because it is shown as a form owned by
            // the parent.
            if (FormParent() != null) FormParent().Invoke(new MethodInvoker(CreateHandle));

            labelTitle.Text = title;
            // Resets the counters and weights for the new list before the splash is brought to the
            // front.
            SetItems(itemlist);
            SuspendLayout();
            PerformLayout();
            sws.BringToFront();
            ResumeLayout();
        }

        public void ProcessCommand(Enum cmd, object arg) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            // Commands are ignored until the splash is shown, so Start calls Initialize directly
            // instead of going through here.
            if (!Visible) return;

            SplashScreenCommand command = (SplashScreenCommand)cmd;
            if (command == SplashScreenCommand.Initialize) {
                // Initialize expects an array of title, item list and parent form, in that order.
                Object[] args = (Object[])arg;
                Initialize((string)args[0], (List<ProgressElements>)args[1], args[2]);
               // Pumps pending messages so the freshly initialised controls paint before the
               // caller continues.
               Application.DoEvents();
            } else if (command == SplashScreenCommand.StartItem) {
                StartItem((string)arg);
            } else if (command == SplashScreenCommand.EndItem) {
               EndItem((string)arg);
            } else if (command == SplashScreenCommand.Stop) {
               StopItem();
            } else if (command == SplashScreenCommand.SetItems) {
               SetItems((List<ProgressElements>)arg);
            } else if (command == SplashScreenCommand.SetCurrentAction) {
               SetCurrentAction((string)arg);
            }
        }

        private void parent_Activated(object sender, EventArgs e) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            if (FormParent() != null) FormParent().Invoke(new MethodInvoker(BringSplashToFront));
            if (FormParent() != null) FormParent().Invoke(new MethodInvoker(SetSplashTopLevel));
            // Setting TopMost and clearing it again raises the splash above other windows without
            // leaving it pinned there.
            if (FormParent() != null) FormParent().Invoke(new MethodInvoker(SetAlwayOnTop));
            if (FormParent() != null) FormParent().Invoke(new MethodInvoker(DoNotsetAlwayOnTop));
        }

        private void StopItem() {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            if (FormParent() != null) {
                FormParent().Activated -= parent_Activated;
                formModal.GotFocus -= parent_Activated;
                // The overlay has to be removed on the parent's thread, which owns it.
                FormParent().Invoke(new MethodInvoker(HideFormModal));
            }
        }

        private void HideAndDisposeFormModal() {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor == false && formModal != null) {
                formModal.Hide();
                formModal.Dispose();
                // Clearing the static field lets a later Initialize build a fresh overlay.
                formModal = null;
            }
        }

        public void StartItem(string itemName) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            FormParent().BeginInvoke(new MethodInvoker(delegate {
                // Shows the current action followed by the processed count, for example "Loading
                // (2/5)".
                labelItemStateText.Text = items != null && items.Count > 0 ? currentAction + " (" + actualCountOfItems + "/" + items.Count + ")" : currentAction;
            }));
        }

        public void SetCurrentAction(string text) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            currentAction = text;

            // The label is updated on the parent's thread because the call may come from a worker
            // thread.
            FormParent().BeginInvoke(new MethodInvoker(SetLabelItemStateText));
        }

        public void SetItems(List<ProgressElements> items) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            // Any exception while weighing the items is swallowed, so a bad list leaves the bar
            // unchanged instead of ending the job.
            try {
                actualCountOfItems = 0;
                actualPositionInProgressBar = 0;
                currentAction = string.Empty;
                // The bar goes back to zero on the parent's thread, while the counters are reset
                // at once on this thread.
                FormParent().BeginInvoke(new MethodInvoker(ProgressBarValueOne));
                this.items = items;

                if (this.items != null) {
                    foreach (ProgressElements progressElements in this.items) {
                        // A zero duration becomes one second, so each item still takes a share of
                        // the bar.
                        if (progressElements.LastExecutionDuration.TotalSeconds == 0)
                            progressElements.LastExecutionDuration = new TimeSpan(0, 0, 1);
                        duration += progressElements.LastExecutionDuration.TotalSeconds;
                    }

                    foreach (ProgressElements progressElements in this.items) {
                        // The weight is the item's percentage of the total duration; with
                        // durations of 3 s and 1 s and a total of 4, the weights are 75 and 25.
                        progressElements.Weight = Convert.ToInt32((progressElements.LastExecutionDuration.TotalSeconds / duration) * 100);
                        // Every item gets at least weight 1, even if its share rounds to zero.
                        if (progressElements.Weight < 1) progressElements.Weight = 1;
                    }

                    // Rounding means the weights need not add up to 100, so EndItem divides by
                    // this sum and not by 100.
                    weightSum = this.items.Sum(x => x.Weight);
                }

                if (this.items != null && this.items.Count > 0) {
                    FormParent().BeginInvoke(new MethodInvoker(SetItemNameLabel));
                }
            } catch {
            }
        }

        public void EndItem(string itemName) {
            try {
                if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
                // Items are matched by name; if no item matches, the bar stays where it is but the
                // processed count still rises.
                ProgressElements foundItem = items.Find(delegate (ProgressElements item) {
                    if (item.Name == itemName) return true;
                    return false;
                });

                if (foundItem != null) {
                    // Advances by the item's share of weightSum as a percentage; with weights 75
                    // and 25 (sum 100), ending the first item moves the bar to 75.
                    actualPositionInProgressBar += (1.0 / weightSum) * 100 * foundItem.Weight;
                    // Clamped so that rounding can never push the bar past its maximum of 100.
                    if ((int)actualPositionInProgressBar > 100) actualPositionInProgressBar = 100.0;

                    FormParent().BeginInvoke(new MethodInvoker(delegate {
                        progressBar.Value = (int)actualPositionInProgressBar;
                    }));
                }

                actualCountOfItems++;

                // The text is built here so the posted delegate uses the count as it is now, not
                // as it is when the delegate runs.
                string state = items != null && items.Count > 0 ? string.Format(galvotor.Library.Messages.Messages.ItemsProcessed + ": {0}/{1} ", actualCountOfItems, items.Count) + currentAction : currentAction;

                FormParent().BeginInvoke(new MethodInvoker(delegate {
                    sws.labelItemName.Text = state;
                }));
            } catch {
            }
        }

        // ============================================================================================================================
        // Call this function from the program to start up the ProgressScreen 

        public static void Start(object parentForm, string title, List<ProgressElements> itemlist) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            if (sws == null) {
                sws = new SplashScreen();
                ((Form)parentForm).Invoke(new MethodInvoker(delegate {
                    // Centres the splash on the parent's client area; a client size of 800×600 and
                    // a splash of 284×157 give (258, 222).
                    sws.Location = new System.Drawing.Point((((Form)parentForm).ClientSize.Width / 2) - sws.Width / 2, (((Form)parentForm).ClientSize.Height / 2) - sws.Height / 2);
                }));
            }

            ((Form)parentForm).Invoke(new MethodInvoker(delegate {
                sws.Initialize(title, itemlist, parentForm);
                // The splash is shown only if it is hidden, so a second Start reinitialises the
                // existing splash instead of showing it again.
                if (!sws.Visible) sws.Show((Form)parentForm);
            }));

            // The progress events reach the splash from here on; Stop unsubscribes them again.
            ManageProgress.ProgressElementsSet += SetProgressElements;
            ManageProgress.ItemStarted += ItemStartProcessing;
            ManageProgress.ItemEnded += ItemReadyProcessing;
            ManageProgress.CurrentAction += SetCurrentAction;
        }

        public static void ReconnectSplashScreen(object parentForm) {
            ((Form)parentForm).Invoke(new MethodInvoker(delegate {
                // Moves the splash to a new parent and subscribes to that parent's activation.
                sws.FormParent(((Form)parentForm));
                sws.FormParent().Activated += sws.parent_Activated;
            }));
        }

        // ============================================================================================================================
        public static void Stop(object parentForm) {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            ((Form)parentForm).Invoke(new MethodInvoker(() => { }));

            // Unsubscribe
            ManageProgress.ProgressElementsSet -= SetProgressElements;
            ManageProgress.ItemStarted -= ItemStartProcessing;
            ManageProgress.ItemEnded -= ItemReadyProcessing;
            ManageProgress.CurrentAction -= SetCurrentAction;

            // Lets pending messages run before the overlay is removed.
            Application.DoEvents();
            sws?.ProcessCommand(SplashScreenCommand.Stop, null);

            if (sws != null) {
                ((Form)parentForm).Invoke(new MethodInvoker(delegate {
                    sws.FormParent().Activated -= sws.parent_Activated;
                }));

                ((Form)parentForm).Invoke(new MethodInvoker(sws.DestroySplashScreen));
            }
        }

        private void DestroySplashScreen() {
            // Clears the shared progress list along with the splash, so a later Start does not see
            // the previous job's elements.
            ManageProgress.ProgressElementsCollection = null;
            Close();
            FormParent(null);
            // A null instance makes the static event handlers ignore any later events and makes
            // the next Start build a new splash.
            sws = null;
        }

        // Eventstuff..
        public static void ItemStartProcessing(object sender, StringEventArgs name) {
            // Each handler forwards only while a visible splash exists and the event carries its
            // arguments.
            if (sws != null && sws.Visible == true && name != null) {
                sws.ProcessCommand(SplashScreenCommand.StartItem, name.Text);
            }
        }

        public static void SetProgressElements(object sender, ProgressElementsEventArgs e) {
            if (sws != null && sws.Visible == true && e != null) {
                sws.ProcessCommand(SplashScreenCommand.SetItems, e.ProgressElements);
            }
        }

        public static void ItemReadyProcessing(object sender, StringEventArgs name) {
            if (sws != null && sws.Visible == true && name != null) {
                sws.ProcessCommand(SplashScreenCommand.EndItem, name.Text);
            }
        }

        public static void SetCurrentAction(object sender, StringEventArgs e) {
            if (sws != null && sws.Visible == true && e != null) {
                sws.ProcessCommand(SplashScreenCommand.SetCurrentAction, e.Text);
            }
        }

        private void attachFormModal() {
            if (GalvotorSettings.DoNotShowWaitingFormGalvotor) return;
            formModal = new Form();
            formModal.BackColor = System.Drawing.Color.Gray;
            formModal.Opacity = 0.75;
            formModal.ShowInTaskbar = false;
            if (!formModal.Visible) FormParent().Invoke(new MethodInvoker(AttachFormModal));
            // Half of the difference between outer and client width is taken as the frame
            // thickness; an outer width of 816 with a client width of 800 gives a border of 8.
            int border = (FormParent().Width - FormParent().ClientSize.Width) / 2;
            formModal.FormBorderStyle = FormBorderStyle.None;
            // Subtracting both borders makes the overlay as wide as the parent's client area.
            formModal.Width = FormParent().Width - (2 * border);
            formModal.Height = FormParent().Height - border;
            formModal.Location = new System.Drawing.Point(FormParent().Location.X + border, FormParent().Location.Y);
            formModal.MaximizeBox = false;
            formModal.MinimizeBox = false;
            formModal.ControlBox = false;
            formModal.ShowIcon = false;
            // Activating the overlay also brings the splash back to the front.
            formModal.Activated += parent_Activated;
            formModal.BringToFront();
        }
    }

    #endregion Splash Screen
}
