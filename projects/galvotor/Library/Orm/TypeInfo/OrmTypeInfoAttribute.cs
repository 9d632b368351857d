/*
 * Marks a class with an optional ORM type name, at most once per class.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class OrmTypeInfoAttribute : Attribute
    {
        public OrmTypeInfoAttribute()
        {
            // Left null when the attribute carries no name.
            this.OrmTypeName = null;
        }

        public OrmTypeInfoAttribute(string ormTypeName)
        {
            this.OrmTypeName = ormTypeName;
        }

        public string OrmTypeName { get => fOrmTypeName; set => fOrmTypeName = value; }

        private string fOrmTypeName;
    }
}
