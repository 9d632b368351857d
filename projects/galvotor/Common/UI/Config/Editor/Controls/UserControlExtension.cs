/*
 * Provides two extension methods for any Windows Forms control that send window message 11
 * straight to the default window procedure of the control's handle. BeginControlUpdate sends it
 * with a wParam of zero and EndControlUpdate with a wParam of one. Only EndControlUpdate also
 * invalidates and refreshes the control, so it is the call that brings about a repaint and belongs
 * after the changes. Both methods move to the control's own thread when called from another one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace galvotor.Common.UI.Config.Editor.Controls
{
    public static class UserControlExtension
    {
        #region Methods
        /// <summary>
        /// Begins the control update.
        /// </summary>
        /// <param name="baseControl">The base control.</param>
        public static void BeginControlUpdate(this System.Windows.Forms.Control baseControl)
        {
            // Control members are meant to be used on the thread that created the handle, so from
            // any other thread the same steps run synchronously through Invoke, and the method
            // then returns without repeating them.
            if (baseControl.InvokeRequired)
            {
                baseControl.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                {
                    Message msgSuspendUpdate = Message.Create(baseControl.Handle, 11, IntPtr.Zero, IntPtr.Zero);
                    var _InvokeRequiredWindow = NativeWindow.FromHandle(baseControl.Handle);
                    _InvokeRequiredWindow.DefWndProc(ref msgSuspendUpdate);
                }));
                return;
            }
            // On the owning thread the message is built with wParam and lParam both zero and
            // handed to DefWndProc, which goes to the default window procedure and skips the
            // control's own WndProc override.
            Message msgSuspendUpdate2 = Message.Create(baseControl.Handle, 11, IntPtr.Zero, IntPtr.Zero);
            var _DirectWindow = NativeWindow.FromHandle(baseControl.Handle);
            _DirectWindow.DefWndProc(ref msgSuspendUpdate2);
        }

        /// <summary>
        /// Ends the control update.
        /// </summary>
        /// <param name="baseControl">The base control.</param>
        public static void EndControlUpdate(this System.Windows.Forms.Control baseControl)
        {
            if (baseControl.InvokeRequired)
            {
                baseControl.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                {
                    System.IntPtr wparam = new System.IntPtr(1);

                    // The wParam of one is the only difference from the message BeginControlUpdate
                    // sends.
                    Message msgSuspendUpdate = Message.Create(baseControl.Handle, 11, wparam, System.IntPtr.Zero);

                    var _InvokeRequiredWindow = NativeWindow.FromHandle(baseControl.Handle);
                    _InvokeRequiredWindow.DefWndProc(ref msgSuspendUpdate);
                    // Invalidate marks the whole client area for repainting and Refresh then
                    // forces the repaint at once, so changes made between the two calls show
                    // immediately.
                    baseControl.Invalidate();
                    baseControl.Refresh();
                }));
                return;
            }

            System.IntPtr wparam2 = new System.IntPtr(1);

            Message msgSuspendUpdate2 = Message.Create(baseControl.Handle, 11, wparam2, System.IntPtr.Zero);
            var _DirectWindow = NativeWindow.FromHandle(baseControl.Handle);
            _DirectWindow.DefWndProc(ref msgSuspendUpdate2);
            baseControl.Invalidate();
            baseControl.Refresh();
        }

        #endregion Methods
    }
}
