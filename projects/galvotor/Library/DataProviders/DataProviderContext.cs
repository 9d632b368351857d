using System;

namespace galvotor.Library.DataProviders
{
    /// <summary>
    /// Holds host callbacks that providers receive through Init. Every callback may be null.
    /// </summary>
    public class DataProviderContext : IDataProviderContext
    {
        private DataProviderContext()
        { }

        private static DataProviderContext __instance;

        /// <summary>
        /// singleton instance for configuration data provider context
        /// </summary>
        public static DataProviderContext Instance
        {
            get
            {
                // The lazy creation is not synchronized, so concurrent first access can create
                // more than one instance.
                __instance = __instance ?? new DataProviderContext();
                return __instance;
            }
        }

        private Func<bool> _hasNoUI;

        /// <summary>
        /// a function to determine wether the app has a UI or not
        /// </summary>
        public Func<bool> HasNoUI
        {
            set
            {
                _hasNoUI = value;
            }
            get
            {
                return _hasNoUI;
            }
        }

        private Func<String, string, string, string> _oauthShowAuthorizationDialog;

        /// <summary>
        /// a function to perform the auth
        /// </summary>
        public Func<String, string, string, string> OAuthShowAuthorizationDialog
        {
            set
            {
                _oauthShowAuthorizationDialog = value;
            }
            get
            {
                return _oauthShowAuthorizationDialog;
            }
        }

        private Action<string, string> _tokenUpdated;

        /// <summary>
        /// an action to call when token updated. As soon as you have it, can be stored 
        /// in a secondary source
        /// </summary>
        public Action<string, string> OAuthTokenUpdated
        {
            set
            {
                _tokenUpdated = value;
            }
            get
            {
                return _tokenUpdated;
            }
        }

        private Func<string, string> _currentToken;

        /// <summary>
        /// current token
        /// </summary>
        public Func<string, string> OAuthCurrentToken
        {
            set
            {
                _currentToken = value;
            }
            get
            {
                return _currentToken;
            }
        }

        private Func<string, bool> _resetToken;

        /// <summary>
        /// resets the token for a given url
        /// </summary>
        public Func<string, bool> OAuthResetToken
        {
            set
            {
                _resetToken = value;
            }
            get
            {
                return _resetToken;
            }
        }

        /// <summary>
        /// returns a new context instance
        /// </summary>
        public static DataProviderContext NewInstance()
        {
            // Creates a context separate from the singleton, for example to give a provider its
            // own callbacks.
            return new DataProviderContext();
        }

    }
}
