using System;
using System.IO;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.OffSite.ApplicationBase.Win;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Accounts
{
    /// <summary>
    /// The program's services as it resolves them: ApplicationBase with the OffSite resolver, which
    /// fills the resolver from the libraries beside galvotor.dll (once per test run).
    /// </summary>
    static class AccountServices
    {
        static readonly object sync = new object();
        static bool started;

        public static T Get<T>()
        {
            lock (sync)
            {
                if (!started)
                {
                    new ApplicationBase<ResolverClass>();
                    started = true;
                }
            }
            return Resolver.GetService<T>();
        }

        public static string AccountId
        {
            get { return PortalSeed.AccountId.ToString(); }
        }

        /// <summary>
        /// Logs the seeded user on (remembered on this machine) and gives the account a new
        /// database folder in the user's configuration, as the account path selection does.
        /// </summary>
        public static IAuthenticationService LogOnWithNewAccountPath(out string accountPath)
        {
            IAuthenticationService authentication = Get<IAuthenticationService>();
            Assert.Equal(LoginResultEnum.Successful, authentication.Login("demo", "demo", true, true).Result);

            accountPath = Path.Combine(Path.GetTempPath(), "account-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(accountPath);
            OfflineUserConfig userConfig = UserConfigFileManager.GetUserConfigById(authentication.UserId);
            OfflineUserConfigAccount account = userConfig.Accounts.Find(a => a.AccountId == AccountId);
            account.AccountDatabasePath = accountPath;
            account.DatabaseId = null;
            UserConfigFileManager.SaveUserConfig(userConfig);
            return authentication;
        }
    }
}
