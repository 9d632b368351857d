using System;
using galvotor.Library.Users;

namespace galvotor.Common.ServiceLayer.Interfaces
{
    /// <summary>
    /// Outcome of a logon.
    /// </summary>
    public enum LoginResultEnum
    {
        Successful,
        /// <summary>
        /// Unknown user, wrong password, or a user this machine cannot log on offline.
        /// </summary>
        Failed
    }

    /// <summary>
    /// Result of a logon through the IAuthenticationService; User is set only when it succeeded.
    /// </summary>
    public class LoginResultEventArgs : EventArgs
    {
        public LoginResultEventArgs(LoginResultEnum result, User user)
        {
            Result = result;
            User = user;
        }

        public LoginResultEnum Result { get; }

        public User User { get; }
    }
}
