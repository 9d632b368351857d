using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// The file list (FileHash JSON) of the OfflineProductVersion with the same Id.
    /// </summary>
    [Entity("OfflineProductVersionContent", IsPersistent = true)]
    public class OfflineProductVersionContent : IOfflineBaseClass
    {
        #region Public Properties

        [SystemField]
        [PrimaryKey(0)]
        public string Id { get; set; }

        [SystemField]
        public string ContentJson { get; set; }

        #endregion
    }
}
