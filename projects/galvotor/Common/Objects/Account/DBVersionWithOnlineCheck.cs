using galvotor.Library.Orm.TypeInfo;
using System;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// The DBVersion row together with the time of the last account synchronisation with the
    /// service.
    /// </summary>
    [Entity("DBVersion", IsPersistent = true)]
    public class DBVersionWithOnlineCheck : DBVersion
    {
        #region Public Properties

        [SystemField]
        public DateTimeOffset? LastOnlineSync { get; set; }

        #endregion
    }
}
