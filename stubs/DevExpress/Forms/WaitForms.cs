// Stand-in for DevExpress (DevExpress.XtraWaitForm.WaitForm and DevExpress.XtraSplashScreen.SplashScreenManager), written from the project's callers.
using System;
using System.Threading;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public enum ShowFormOnTopMode
    {
        Default,
        /// <summary>The form stays above all other windows.</summary>
        AboveAll
    }

    /// <summary>A borderless form shown by SplashScreenManager; it receives the manager's commands in ProcessCommand.</summary>
    public class WaitForm : Form
    {
        private ShowFormOnTopMode _showOnTopMode;

        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public ShowFormOnTopMode ShowOnTopMode
        {
            get => _showOnTopMode;
            set
            {
                _showOnTopMode = value;
                TopMost = value == ShowFormOnTopMode.AboveAll;
            }
        }

        /// <summary>Handles a command sent through SplashScreenManager.SendCommand; the base does nothing.</summary>
        public virtual void ProcessCommand(Enum cmd, object arg)
        {
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    /// <summary>Shows one wait form at a time on a thread of its own, so it keeps painting while the caller works.</summary>
    public class SplashScreenManager
    {
        private readonly WaitForm _form;
        private readonly Thread _thread;

        private SplashScreenManager(WaitForm form, Thread thread)
        {
            _form = form;
            _thread = thread;
        }

        /// <summary>The manager of the form now shown; null when none is shown.</summary>
        public static SplashScreenManager Default { get; private set; }

        /// <summary>Shows a new form of the type (a WaitForm) centred on the parent; the fade flags are not used.</summary>
        public static void ShowForm(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (Default != null)
            {
                if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("A splash form is already shown.");
                return;
            }

            WaitForm form = null;
            var ready = new ManualResetEvent(false);
            var bounds = parentForm != null ? parentForm.Bounds : (System.Drawing.Rectangle?)null;
            var thread = new Thread(() =>
            {
                form = (WaitForm)Activator.CreateInstance(formType);
                if (bounds.HasValue)
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new System.Drawing.Point(bounds.Value.X + (bounds.Value.Width - form.Width) / 2, bounds.Value.Y + (bounds.Value.Height - form.Height) / 2);
                }

                form.Shown += (s, e) => ready.Set();
                Application.Run(form);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            Default = new SplashScreenManager(form, thread);
        }

        /// <summary>Closes the shown form; with nothing shown it throws only when asked to.</summary>
        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            var manager = Default;
            if (manager == null)
            {
                if (throwExceptionIfAlreadyClosed) throw new InvalidOperationException("No splash form is shown.");
                return;
            }

            Default = null;
            manager._form.BeginInvoke(new MethodInvoker(manager._form.Close));
            // The form's last commands may still call back into this thread's controls: keep its messages flowing.
            while (!manager._thread.Join(20)) Application.DoEvents();
        }

        /// <summary>Queues the command for the form's ProcessCommand on the form's thread (the caller does not wait, so the form may call back into the caller's controls).</summary>
        public void SendCommand(Enum cmd, object arg)
        {
            _form.BeginInvoke(new MethodInvoker(() => _form.ProcessCommand(cmd, arg)));
        }
    }
}
