using System;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Logging;
using galvotor.Library.Users;
using galvotor.Library.WcfClientManager.SystemService;
using galvotor.OfflineAccount.Objects;

namespace galvotor.Common.ServiceLayer
{
    /// <summary>
    /// Logs a user on: online against the portal (SystemClient.Logon), which also updates what
    /// this machine keeps of the user (UserConfigFileManager); offline, or by user id for the
    /// scheduled run, against that kept user configuration.
    /// </summary>
    public class AuthenticationService : BaseService, IIoC, IAuthenticationService
    {
        public AuthenticationService()
        {
        }

        public string CurrentToken { get; set; }

        public LoggedOnStatusEnum LoggedOnStatus { get; set; }

        public string OfflinePasswordHash { get; set; }

        public string UserId { get; set; }

        public string UserName { get; set; }

        public string UrlForgotPassword
        {
            get { return _ServiceContext.SystemClient.GetUrlForgotPassword(); }
        }

        /// <summary>
        /// Online when the portal can be reached (and stayOffline is not asked), otherwise against
        /// the portal's password hash that this machine kept of the user's last online logon.
        /// </summary>
        public LoginResultEventArgs Login(string username, string password, bool rememberMe, bool humanEntered = false, bool stayOffline = false)
        {
            if (!stayOffline && _ServiceContext.SystemClient.IsServiceOnline(false))
            {
                return LoginOnline(username, password, rememberMe);
            }

            OfflineUserConfig userConfig = UserConfigFileManager.GetUserConfigByUserName(username);
            if (userConfig == null || string.IsNullOrEmpty(userConfig.PasswordHash) ||
                !new AccountDatabaseUser { UserId = userConfig.UserId, PasswordHash = userConfig.PasswordHash }.ComparePasswordHash(password))
            {
                return Failed();
            }
            return LoggedOn(userConfig, userConfig.PasswordHash, LoggedOnStatusEnum.LoggedOnOffline);
        }

        /// <summary>
        /// A user the portal accepts is kept on this machine with the portal's accounts (new ones
        /// with the portal's account name, without a database path yet); the password hash for the
        /// offline logon only when rememberMe is set or the user was remembered before.
        /// </summary>
        private LoginResultEventArgs LoginOnline(string username, string password, bool rememberMe)
        {
            LogonUser logonUser;
            try
            {
                logonUser = _ServiceContext.SystemClient.Logon(username, password);
            }
            catch (Exception ex)
            {
                Logger.Instance.Info("Logon refused: " + ex.Message);
                return Failed();
            }

            string userId = logonUser.Id.ToString();
            string passwordHash = logonUser.PasswordHash;
            OfflineUserConfig userConfig = UserConfigFileManager.GetUserConfigById(userId);
            userConfig.UserName = logonUser.Name;
            userConfig.FullName = logonUser.FullName;
            if (rememberMe || !string.IsNullOrEmpty(userConfig.PasswordHash))
            {
                userConfig.PasswordHash = passwordHash;
            }
            foreach (Guid accountId in logonUser.AccountIds ?? new Guid[0])
            {
                if (!userConfig.Accounts.Any(a => string.Equals(a.AccountId, accountId.ToString(), StringComparison.OrdinalIgnoreCase)))
                {
                    // The logon gives only the account's id; its name comes with the portal's account data.
                    userConfig.Accounts.Add(new OfflineUserConfigAccount { AccountId = accountId.ToString(),
                        Name = _ServiceContext.SynchronizationClient.GetAccountByAccountId(accountId.ToString(), null).Result.FirstOrDefault()?.Name });
                }
            }
            UserConfigFileManager.SaveUserConfig(userConfig);

            return LoggedOn(userConfig, passwordHash, LoggedOnStatusEnum.LoggedOnOnline);
        }

        /// <summary>
        /// Logs on a user this machine keeps, without a password (the scheduled run); online when
        /// the portal can be reached and stayOffline is not asked.
        /// </summary>
        public LoginResultEventArgs LoginByUserId(string userId, bool withoutUI = false, bool stayOffline = false)
        {
            OfflineUserConfig userConfig = UserConfigFileManager.GetUserConfigById(userId);
            if (string.IsNullOrEmpty(userConfig.UserName))
            {
                return Failed();
            }

            bool online = !stayOffline && _ServiceContext.SystemClient.IsServiceOnline(false);
            return LoggedOn(userConfig, userConfig.PasswordHash, online ? LoggedOnStatusEnum.LoggedOnOnline : LoggedOnStatusEnum.LoggedOnOffline);
        }

        public void Logout()
        {
            UserId = null;
            UserName = null;
            OfflinePasswordHash = null;
            CurrentToken = null;
            LoggedOnStatus = LoggedOnStatusEnum.NotLoggedOn;
        }

        /// <summary>
        /// True when the account database lists the logged-on user (not deleted).
        /// </summary>
        public bool ValidateLoggedInUserInAccountDatabase(IAccountService accountService, string accountId)
        {
            if (string.IsNullOrEmpty(UserId) || accountService.AccountDatabase == null)
            {
                return false;
            }

            return accountService.AccountDatabase.Session().GetTable<OfflineUser>().ToList()
                .Any(u => !u.IsDeleted && string.Equals(u.Id, UserId, StringComparison.OrdinalIgnoreCase));
        }

        private LoginResultEventArgs LoggedOn(OfflineUserConfig userConfig, string passwordHash, LoggedOnStatusEnum status)
        {
            UserId = userConfig.UserId;
            UserName = userConfig.UserName;
            OfflinePasswordHash = passwordHash;
            LoggedOnStatus = status;

            return new LoginResultEventArgs(LoginResultEnum.Successful,
                new User { UserId = UserId, UserName = UserName, PasswordHash = OfflinePasswordHash });
        }

        private LoginResultEventArgs Failed()
        {
            Logout();
            return new LoginResultEventArgs(LoginResultEnum.Failed, null);
        }
    }
}
