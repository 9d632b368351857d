namespace galvotor.Collector.UI.Utils {
    using System;
    using System.Windows.Forms;

    /// <summary>
    ///     This implements an IDisposable wait cursor.
    /// </summary>
    public class DisposableWaitCursor : IDisposable {
        /// <summary>
        ///     The real cursor.
        /// </summary>
        private Cursor realCursor;

        /// <summary>
        ///     Setup the wait cursor.
        /// </summary>
        public DisposableWaitCursor() {
            // Keeps the current cursor so that Dispose can restore it. DoEvents lets the wait
            // cursor appear before the blocking work starts.
            this.realCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
        }

        /// <summary>
        ///     Re-setup the original cursor.
        /// </summary>
        public void Dispose() {
            // Restores the saved cursor, so use this class in a using block.
            Cursor.Current = this.realCursor;
            Application.DoEvents();
        }
    }
}
