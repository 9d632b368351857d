using System;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// Evnet arguments for event regarding (finished) login attemps.
    /// </summary>
    public class UILoginResultEventArgs : EventArgs
    {
        private LoginResult _LoginResult;

        /// <summary>
        /// Constructor of UILoginResultEventArgs
        /// </summary>
        /// <param name="result">Result of the login attemp.</param>
        public UILoginResultEventArgs(LoginResult result)
        {
            // The result is stored once at construction and is read-only afterwards through
            // LoginResult.
            this.SetLoginResult(result);
        }

        /// <summary>
        /// Result of the login attemp.
        /// </summary>
        public LoginResult LoginResult => this._LoginResult;

        /// <summary>
        /// Private method to set local field of the <see cref="LoginResult"/> property.
        /// </summary>
        /// <param name="result">New value of the field.</param>
        private void SetLoginResult(LoginResult result)
        {
            this._LoginResult = result;
        }
    }
}
