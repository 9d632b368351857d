using galvotor.Library.Orm.TypeInfo;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
#if ENTITYFRAMEWORK
using System.Data.Entity.ModelConfiguration;
#endif
using System.Linq.Expressions;
using galvotor.Storage.Sqlite.SelfContained.Interfaces;

namespace galvotor.Storage.Sqlite.SelfContained.Entities
{
    public class BaseClass : IBaseClass
    {
        public BaseClass()
        { }

        /// <summary>
        /// Each new instance gets a fresh Guid string as its key, so callers need not assign one
        /// before insert.
        /// </summary>
        [Key()]
        [PrimaryKey(0)]
        [SystemField()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();
    }

    [Entity("DBKeyValuePair", IsPersistent = true)]
    public class DBKeyValuePair
    {
        public DBKeyValuePair() { }

        [Key()]
        [PrimaryKey(0)]
        [SystemField()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();

        [SystemField()]
        public string Value { get; set; }
    }

    [Entity("DBProperty", IsPersistent = true)]
    public class DBProperty
    {
        public DBProperty() { }

        [PrimaryKey(0)]
        [SystemField()]
        [Key()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();

        [SystemField()]
        public string PropertyName { get; set; }

        /// <summary>
        /// New property descriptions default to one-to-one.
        /// </summary>
        [SystemField()]
        public bool IsOneToOne { get; set; } = true;

        [SystemField()]
        public string PropertyType { get; set; }

        /// <summary>
        /// Both attributes name the DBTable navigation property: the first is read by Entity
        /// Framework, the second by the library's own type info.
        /// </summary>
        [SystemField()]
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("DBTable")]
        [galvotor.Library.Orm.TypeInfo.ForeignKey("DBTable")]
        public string DBTableId { get; set; }

        public virtual DBTable DBTable { get; set; }


        /// <summary>
        /// Nullable, so a property outside the primary key can leave it unset.
        /// </summary>
        [SystemField()]
        public int? PrimaryKeyColumnOrder { get; set; }
        [SystemField()]
        public string Description { get; set; }
        [SystemField()]
        public string DisplayName { get; set; }
    }
}
