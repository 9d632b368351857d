using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace galvotor.Storage.Sqlite.SelfContained.Entities
{
    /// <summary>
    /// The version row of a self-contained database (GalvotorId "").
    /// </summary>
    [Entity("DBVersion", IsPersistent = true)]
    public class DBVersion
    {
        public DBVersion() { }

        [Key()]
        [PrimaryKey(0)]
        [SystemField()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();

        [SystemField()]
        public int Version { get; set; }
    }

    /// <summary>
    /// One stored type: its generated table and the original type it holds. OriginalType, NewType,
    /// DBProperties and DBRelations are not stored; they are filled when the database is loaded.
    /// </summary>
    [Entity("DBTable", IsPersistent = true)]
    public class DBTable
    {
        public DBTable() { }

        [Key()]
        [PrimaryKey(0)]
        [SystemField()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();

        [SystemField()]
        public string TableName { get; set; }

        [SystemField()]
        public string OriginalTypeDescriptor { get; set; }

        [SystemField()]
        public bool IsMainTable { get; set; }

        [SystemField()]
        public string Description { get; set; }

        [SystemField()]
        public string DisplayName { get; set; }

        /// <summary>
        /// The type the table stores, resolved from OriginalTypeDescriptor.
        /// </summary>
        [NotMapped]
        public Type OriginalType { get; set; }

        /// <summary>
        /// The type compiled for the table, which the rows are written as.
        /// </summary>
        [NotMapped]
        public Type NewType { get; set; }

        public virtual List<DBProperty> DBProperties { get; set; } = new List<DBProperty>();

        /// <summary>
        /// The relations this table owns (DBRelation.DBTableId).
        /// </summary>
        public virtual List<DBRelation> DBRelations { get; set; } = new List<DBRelation>();
    }

    /// <summary>
    /// A property of a table (DBTableId) that holds another table's rows (DBRelatedTableId): one
    /// row when IsOneToOne, else a collection.
    /// </summary>
    [Entity("DBRelation", IsPersistent = true)]
    public class DBRelation
    {
        public DBRelation() { }

        [Key()]
        [PrimaryKey(0)]
        [SystemField()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();

        [SystemField()]
        public string ParentPropertyName { get; set; }

        [SystemField()]
        public string OriginalTypeDescriptor { get; set; }

        [SystemField()]
        public bool IsOneToOne { get; set; }

        [SystemField()]
        public bool IsNullable { get; set; }

        [SystemField()]
        public string DBTableId { get; set; }

        [SystemField()]
        public string DBRelatedTableId { get; set; }

        [SystemField()]
        public string Description { get; set; }

        [SystemField()]
        public string DisplayName { get; set; }

        [SystemField()]
        public string DBRelationSetId { get; set; }

        /// <summary>
        /// True for a relation found from a property path, whose rows are written with the owner.
        /// </summary>
        [SystemField()]
        public bool OwnsRelationShip { get; set; }

        [SystemField()]
        public string RelationSetRelationId { get; set; }

        /// <summary>
        /// The type of the related table.
        /// </summary>
        [NotMapped]
        public Type OriginalType { get; set; }

        public virtual DBTable DBRelatedTable { get; set; }
    }

    /// <summary>
    /// A registered relation set: the main type (DBTableId) and the types registered to it.
    /// </summary>
    [Entity("DBRelationSet", IsPersistent = true)]
    public class DBRelationSet
    {
        public DBRelationSet() { }

        [Key()]
        [PrimaryKey(0)]
        [SystemField()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();

        [SystemField()]
        public string DBTableId { get; set; }

        [SystemField()]
        public string Name { get; set; }

        [SystemField()]
        public string OriginalTypeDescriptor { get; set; }

        [NotMapped]
        public Type OriginalType { get; set; }
    }

    /// <summary>
    /// A type registered to a relation set under a name.
    /// </summary>
    [Entity("DBRelationSetRelation", IsPersistent = true)]
    public class DBRelationSetRelation
    {
        public DBRelationSetRelation() { }

        [Key()]
        [PrimaryKey(0)]
        [SystemField()]
        public string GalvotorId { get; set; } = Guid.NewGuid().ToString();

        [SystemField()]
        public string DBTableId { get; set; }

        [SystemField()]
        public string Name { get; set; }

        [SystemField()]
        public string OriginalTypeDescriptor { get; set; }

        [SystemField()]
        public string DBRelationSetId { get; set; }

        [NotMapped]
        public Type OriginalType { get; set; }
    }
}
