/*
 * Holds process-wide session state in static members: the user, account, offline session, contract
 * and product id. The version and language code are not stored but computed on each read, from the
 * version file beside the executing assembly and from LanguageSetter.
 */
using galvotor.Common.Objects.Account.Collections;
using galvotor.Library.Assemblies;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.Users;

namespace galvotor.OffSite.ApplicationBase.Win {
    public static class Globals {
        /// <summary>
        /// Copied into every service context the resolver builds, so it must be set before
        /// resolving services that need a user.
        /// </summary>
        public static User CurrentUser;
        public static string CurrentAccountId;
        public static string CurrentOfflineSessionId;
        public static string CurrentContractId;
        private static OfflineContractConfig _currentContract;
        public static OfflineUserConfigAccount CurrentAccount;
        private static string _contractProductId;

        static Globals() {
        }

        public static OfflineContractConfig CurrentContract {
            get => _currentContract;
            set => _currentContract = value;
        }

        public static string ContractProductId {
            get => _contractProductId;
            set => _contractProductId = value;
        }

        /// <summary>
        /// The program's version: the change set of the version file beside the program (0 without
        /// one).
        /// </summary>
        public static string galvotorVersion {
            // Finds the assembly directory and reads the version file again on every get.
            get => VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory).SolutionChangeSet.ToString();
        }

        /// <summary>
        /// The language the program shows its texts in.
        /// </summary>
        public static string CurrentLanguageCode {
            get => LanguageSetter.GlobalLanguageCode;
        }
    }
}
