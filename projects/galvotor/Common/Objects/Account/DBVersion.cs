using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// Schema version of the account database, one row per Id (the account schema uses
    /// "Account").
    /// </summary>
    [Entity("DBVersion", IsPersistent = true)]
    public class DBVersion : IOfflineBaseClass
    {
        #region Public Properties

        [SystemField]
        [PrimaryKey(0)]
        public string Id { get; set; }

        [SystemField]
        public int Version { get; set; }

        #endregion
    }
}
