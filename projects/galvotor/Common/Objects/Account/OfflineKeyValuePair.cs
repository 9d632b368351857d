using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A row of the account database's KeyValuePair table (for example the DatabaseId, or a
    /// synchronisation watermark as JSON).
    /// </summary>
    [Entity("KeyValuePair", IsPersistent = true)]
    public class OfflineKeyValuePair : IOfflineBaseClass
    {
        #region Public Properties

        [SystemField]
        [PrimaryKey(0)]
        public string Id { get; set; }

        [SystemField]
        public string Value { get; set; }

        #endregion
    }
}
