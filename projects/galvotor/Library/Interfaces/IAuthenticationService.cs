/*
 * Authentication contract: log in or off, validate and apply tokens, read the current principal
 * and its token, and stream language and theme files; it extends IBaseService and IDisposable.
 */
using System;
using System.IO;
using galvotor.Library.BaseModels;
using galvotor.Library.Environments;

namespace galvotor.Library.Interfaces
{
    public interface IAuthenticationService : IBaseService, IDisposable
    {
        bool Login(string userName, string password, bool rememberMe = false,
            EnvironmentAndBranchEnum? environment = null);

        void Logoff();

        bool ValidateAndApplyToken(string token, bool forceAccept = false,
            EnvironmentAndBranchEnum? environment = null);

        CustomPrincipal GetCurrentPrincipal();

        string GetTokenFromCurrentPrincipal();

        string GetTokenFromPrincipal(CustomPrincipal principal);

        Stream GetLanguageFile(string languageCode, string hash);

        /// <summary>
        /// A call with only two arguments binds to the overload above, since C# prefers the
        /// candidate that needs no default value filled in.
        /// </summary>
        Stream GetLanguageFile(string languageCode, string hash, int? branch = null);

        Stream GetThemeFile(string themeId, string dateTime, int? branch = null);

        CustomPrincipal GetCustomPrincipalFromLogin(string userName, string password, bool rememberMe = false,
            EnvironmentAndBranchEnum? environment = null);
    }
}
