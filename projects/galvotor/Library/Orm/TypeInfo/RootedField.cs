/*
 * Mutable IRootedField implementation whose three values can still be replaced through public
 * setters after construction.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    public class RootedField : IRootedField
    {
        IField _Field;
        Type _RootOrmType;
        string _Path;

        /// <summary>
        /// Assigns through the property setters without null checks, so any argument may be null.
        /// </summary>
        public RootedField(Type rootOrmType, string path, IField field)
        {
            this.RootOrmType = rootOrmType;
            this.Path = path;
            this.Field = field;
        }

        public IField Field { get => _Field; set => _Field = value; }

        public Type RootOrmType { get => _RootOrmType; set => _RootOrmType = value; }

        public string Path { get => _Path; set => _Path = value; }
    }
}
