/*
 * Creates at runtime an empty public class deriving from the given type, in its own in-memory
 * dynamic assembly.
 */
#region

using System;
using System.Reflection;
using System.Reflection.Emit;

#endregion

namespace galvotor.Storage.Sqlite.Support
{
    public static class TypeHelper
    {
        public static Type CreateEmptyInheritedType(Type inheritedType)
        {
            var assemblyName = new AssemblyName("ProxyAssembly_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + "_" + inheritedType.Name);
            var tb = AppDomain.CurrentDomain
                .DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run)
                .DefineDynamicModule("ProxyAssembly")
                .DefineType(assemblyName.FullName, TypeAttributes.Public | TypeAttributes.AutoClass | TypeAttributes.BeforeFieldInit, inheritedType);

            return tb.CreateType();
        }
    }
}
