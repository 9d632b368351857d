/*
 * Pairs a type with the constructor arguments it is to be built with, and keeps the argument list
 * readable even when it is unset.
 */
using System;

namespace galvotor.Library.Interfaces
{
    public class TypeInstantiatorHolder
    {
        private Type type;
        private object[] instantiationObjects;

        public TypeInstantiatorHolder(Type type, object[] instantiationObjects)
        {
            this.Type = type;
            this.InstantiationObjects = instantiationObjects;
        }

        public Type Type { get => type; set => type = value; }
        /// <summary>
        /// A null array is stored as given but read back as a new empty array on every get.
        /// </summary>
        public object[] InstantiationObjects { get => instantiationObjects ?? new object[0]; set => instantiationObjects = value; }
    }
}
