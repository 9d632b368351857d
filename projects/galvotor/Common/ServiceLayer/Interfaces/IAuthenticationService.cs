using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Account;

namespace galvotor.Common.ServiceLayer.Interfaces
{
    /// <summary>
    /// Defines the <see cref="LoggedOnStatusEnum" />
    /// </summary>
    public enum LoggedOnStatusEnum
    {
        /// <summary>
        /// The default value of the enum, so an unset status reads as not logged on.
        /// </summary>
        NotLoggedOn,
        /// <summary>
        /// Online and offline are separate members, so a check for "any logged-on state" must test
        /// both.
        /// </summary>
        LoggedOnOnline,
        /// <summary>
        /// Offline sign-in still counts as logged on, only without online mode.
        /// </summary>
        LoggedOnOffline,
        /// <summary>
        /// Shorter names of the two logged-on states.
        /// </summary>
        Online = LoggedOnOnline,
        OffLine = LoggedOnOffline
    }

    /// <summary>
    /// Defines the <see cref="IAuthenticationService" />
    /// </summary>
    public interface IAuthenticationService : IIoC
    {

        /// <summary>
        /// Settable, so callers other than Login and Logout can replace the token.
        /// </summary>
        string CurrentToken { get; set; }

        /// <summary>
        /// Gets a value indicating  if the user is logged on and if it is in online mode
        /// </summary>
        LoggedOnStatusEnum LoggedOnStatus { get; set; }

        /// <summary>
        /// Offline Password Hash
        /// </summary>
        string OfflinePasswordHash { get; set; }

        /// <summary>
        /// Gets or sets the current UserId
        /// </summary>
        string UserId { get; set; }

        /// <summary>
        /// Gets or sets the username
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Login a user by username and password. Remember password if wanted.
        /// Saves offline-account when rememberMe is true. updates existing offline-user information.
        /// </summary>
        LoginResultEventArgs Login(string username, string password, bool rememberMe, bool humanEntered = false, bool stayOffline = false);

        /// <summary>
        /// Logs a user in by its user id
        /// </summary>
        LoginResultEventArgs LoginByUserId(string userId, bool withoutUI = false, bool stayOffline = false);

        /// <summary>
        /// Logs a user out
        /// </summary>
        void Logout();

        /// <summary>
        /// Ensures a user with an ID is validate for a given offline account.
        /// </summary>
        bool ValidateLoggedInUserInAccountDatabase(IAccountService accountService, string accountId);

        /// <summary>
        /// Gets Forgot Password URl
        /// </summary>
        string UrlForgotPassword { get; }
    }
}
