using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Storage.Sqlite.SelfContained.Interfaces
{
    public interface IBaseClass
    {
        /// <summary>
        /// GalvotorId is primary key column 0, and it is the parent field that relation link fields
        /// point to.
        /// </summary>
        [SystemField]
        [PrimaryKey(columnOrder: 0)]
        string GalvotorId { get; set; }
    }
}
