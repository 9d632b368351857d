using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Language.Objects
{
    /// <summary>
    /// Provides a join implementation.
    /// </summary>
    public class JoinedLocalizedString : ILocalizedString
    {
        /// <summary>
        /// When null, GetString returns an empty string instead of joining.
        /// </summary>
        private object[] mJoinArgs;

        private ILocalizedString mSeparator;

        /// <summary>
        /// Initializes a new instance of <see cref="JoinedLocalizedString"/> using <paramref name="separator"/>
        /// and the join arguments.
        /// </summary>
        /// <param name="separator">The object that provides the separator.</param>
        /// <param name="joinArgs">The join arguments.</param>
        public JoinedLocalizedString(ILocalizedString separator, object[] joinArgs)
        {
            this.mSeparator = separator;
            this.mJoinArgs = joinArgs;
        }

        /// <summary>
        /// The join arguments.
        /// </summary>
        public IEnumerable<object> JoinArgs
        {
            get { return this.mJoinArgs.AsEnumerable(); }
        }

        /// <summary>
        /// The object that represents the separator.
        /// </summary>
        public ILocalizedString Separator
        {
            get { return this.mSeparator; }
        }

        public string GetString(string languageCode)
        {
            if (this.mJoinArgs != null)
            {
                // Localized arguments are resolved in the same language as the separator.
                object[] argValue = (from a in this.mJoinArgs
                                     select (a is ILocalizedString ? ((ILocalizedString)a).GetString(languageCode) : a)).ToArray();

                // The separator is resolved per language on each call. For example, ", " with "a",
                // "b", "c" gives "a, b, c".
                return string.Join(this.mSeparator.GetString(languageCode),
                    argValue);
            }

            return string.Empty;
        }
    }
}
