using System.Collections.Generic;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.ServiceLayer.Session
{
    public interface IDatabaseSession : IOffSiteDatabaseSession
    {
        /// <summary>
        /// The action is passed by ref and closed with a state and a localized description (none
        /// when omitted).
        /// </summary>
        void CloseAction(ref ISessionAction action, SessionActionStateEnum state, ILocalizedString stateDescription = null);

        List<ISessionAction> SessionActions { get; set; }

        void Save();

        void FillFromDatabase();
    }
}
