/*
 * Carries one relationship as plain settable properties: both sides' original and actual types,
 * table names and descriptors, the property and its path, cardinality, ownership and set number.
 * No checks run here.
 */
using galvotor.Library.Generics;
using System;
using System.Reflection;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    public class RelationShipHolder
    {
        public Type OriginalType { get; set; }
        public Type ActualType { get; set; }
        public String OriginalTypeDescriptor { get; set; }
        public String TableName { get; set; }
        public bool IsOneToOne { get; set; }
        public String PropertyPath { get; set; }
        public PropertyInfo Property { get; set; }
        public Type RelatedOriginalType { get; set; }
        public Type RelatedActualType { get; set; }
        public String RelatedTableName { get; set; }
        public String RelatedOriginalTypeDescriptor { get; set; }
        public Boolean OwnsRelationShip { get; set; }
        public int RelationSetId { get; set; }
    }
}
