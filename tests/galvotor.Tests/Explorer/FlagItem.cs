using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Tests.Explorer
{
    /// <summary>
    /// A contract entity with a yes/no field that is not set until somebody decides it.
    /// </summary>
    [Entity("FlagItem", IsPersistent = true)]
    public class FlagItem : IOfflineBaseClass
    {
        [SystemField]
        [PrimaryKey(0)]
        public string Id { get; set; }

        [SystemField]
        public string Name { get; set; }

        [SystemField]
        public bool? Selected { get; set; }
    }
}
