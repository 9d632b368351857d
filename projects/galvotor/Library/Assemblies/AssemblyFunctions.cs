using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace galvotor.Library.Assemblies
{
    /// <summary>
    /// Names types and methods by fully qualified names that can be stored and read back, and
    /// finds the types again in the loaded and the run-time compiled assemblies. A type's fully
    /// qualified name is "Namespace.Type, AssemblyName" (assembly-qualified, without version), so
    /// Type.GetType can read it; a name without the assembly part is looked up in every loaded
    /// assembly. Names built for generated code may start with "global::".
    /// </summary>
    public static class AssemblyFunctions
    {
        #region Fields

        private const string GlobalPrefix = "global::";

        /// <summary>
        /// Separates the declaring type, the method name and the parameter types in a method's
        /// fully qualified name.
        /// </summary>
        private const char MethodPartSeparator = '|';

        /// <summary>
        /// Assemblies compiled at run time and loaded from their file; searched before the other
        /// loaded assemblies.
        /// </summary>
        public static Dictionary<FileInfo, Assembly> CompiledAndLoadedAssemblies = new Dictionary<FileInfo, Assembly>();

        #endregion

        #region Locations

        /// <summary>
        /// The file of this library; the program's assemblies are beside it.
        /// </summary>
        public static FileInfo GetExecutingAssemblyLocation()
        {
            return new FileInfo(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Does nothing: naming a type of an assembly in code makes the build copy that assembly
        /// beside the caller.
        /// </summary>
        public static void UseTypeToForceCopyLocal(Type type)
        {
        }

        /// <summary>
        /// Reads the assembly name of every .dll in the directories; files that are not .NET
        /// assemblies are skipped.
        /// </summary>
        public static Dictionary<FileInfo, AssemblyName> GetAllAvailableAssemblyDescriptorsFromDirectories(IEnumerable<DirectoryInfo> directories)
        {
            var result = new Dictionary<FileInfo, AssemblyName>();
            foreach (DirectoryInfo directory in directories.Where(d => d.Exists))
            {
                foreach (FileInfo file in directory.GetFiles("*.dll", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        result.Add(file, AssemblyName.GetAssemblyName(file.FullName));
                    }
                    catch (BadImageFormatException)
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The files whose assembly has the simple name of <paramref name="descriptor"/> (a full
        /// assembly name as an AssemblyResolve event gives it); those with the same version first.
        /// </summary>
        public static List<FileInfo> GetAssembliesFromListThatConfirmToDescriptor(Dictionary<FileInfo, AssemblyName> assemblyDescriptors, string descriptor)
        {
            if (assemblyDescriptors == null || string.IsNullOrWhiteSpace(descriptor))
            {
                return new List<FileInfo>();
            }
            var requested = new AssemblyName(descriptor);
            return assemblyDescriptors
                .Where(kv => string.Equals(kv.Value.Name, requested.Name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(kv => requested.Version != null && requested.Version.Equals(kv.Value.Version) ? 0 : 1)
                .Select(kv => kv.Key)
                .ToList();
        }

        #endregion

        #region Types

        public static string GetFullyQualifiedName(this Type type)
        {
            if (type == null)
            {
                return null;
            }
            return (type.FullName ?? type.Name) + ", " + type.Assembly.GetName().Name;
        }

        /// <summary>
        /// Finds the type by Type.GetType, else in the compiled assemblies and then in every loaded
        /// assembly (only in the named one when the name has an assembly part). Null when not found.
        /// </summary>
        public static Type GetTypeFromFullyQualifiedName(string fullyQualifiedName)
        {
            if (string.IsNullOrWhiteSpace(fullyQualifiedName))
            {
                return null;
            }

            Type type = null;
            try
            {
                type = Type.GetType(fullyQualifiedName, false);
            }
            catch (Exception)
            {
                // A malformed or unloadable assembly part; the assemblies are searched below.
            }
            if (type != null)
            {
                return type;
            }

            string typeName = StripGlobalPrefix(GetFullTypeNameFromFullyQualifiedName(fullyQualifiedName));
            string assemblyName = GetAssemblyNameFromFullyQualifiedName(fullyQualifiedName);
            IEnumerable<Assembly> assemblies = CompiledAndLoadedAssemblies.Values.Reverse().Concat(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly assembly in assemblies)
            {
                if (assemblyName != null && !string.Equals(assembly.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                try
                {
                    type = assembly.GetType(typeName, false);
                }
                catch (Exception)
                {
                    type = null;
                }
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// "Namespace.Type" of "Namespace.Type, Assembly" (a leading "global::" is kept).
        /// </summary>
        public static string GetFullTypeNameFromFullyQualifiedName(string fullyQualifiedName)
        {
            int separator = IndexOfAssemblySeparator(fullyQualifiedName);
            return (separator < 0 ? fullyQualifiedName : fullyQualifiedName.Substring(0, separator)).Trim();
        }

        /// <summary>
        /// "Type" of "Namespace.Type, Assembly"; a generic type keeps its arity ("List`1").
        /// </summary>
        public static string GetTypeNameFromFullyQualifiedName(string fullyQualifiedName)
        {
            string typeName = RemoveGenericArguments(StripGlobalPrefix(GetFullTypeNameFromFullyQualifiedName(fullyQualifiedName)));
            int lastSeparator = typeName.LastIndexOfAny(new[] { '.', '+' });
            return lastSeparator < 0 ? typeName : typeName.Substring(lastSeparator + 1);
        }

        /// <summary>
        /// "Namespace" of "Namespace.Type, Assembly", without "global::", as a namespace declaration
        /// needs it; empty for a type in the global namespace.
        /// </summary>
        public static string GetNameSpaceFromFullyQualifiedName(string fullyQualifiedName)
        {
            string typeName = RemoveGenericArguments(StripGlobalPrefix(GetFullTypeNameFromFullyQualifiedName(fullyQualifiedName)));
            int nested = typeName.IndexOf('+');
            if (nested >= 0)
            {
                typeName = typeName.Substring(0, nested);
            }
            int lastDot = typeName.LastIndexOf('.');
            return lastDot < 0 ? string.Empty : typeName.Substring(0, lastDot);
        }

        /// <summary>
        /// The name of a type that extends <paramref name="type"/>: same namespace, the type name
        /// followed by <paramref name="extension"/>. The new type is generated, so the name has no
        /// assembly part.
        /// </summary>
        public static string ExtendFullyQualifiedName(Type type, string extension)
        {
            return ExtendFullyQualifiedName(GetFullyQualifiedName(type), extension);
        }

        public static string ExtendFullyQualifiedName(string fullyQualifiedName, string extension)
        {
            return GetFullTypeNameFromFullyQualifiedName(fullyQualifiedName) + extension;
        }

        /// <summary>
        /// The type's name in the namespace <paramref name="nameSpace"/>, e.g. "global::abc.Debtor",
        /// for a type generated there; no assembly part.
        /// </summary>
        public static string GetFullyQualifiedNameWithDifferentNameSpace(Type type, string nameSpace)
        {
            return nameSpace + "." + GetTypeNameFromFullyQualifiedName(GetFullyQualifiedName(type));
        }

        public static string GetFullyQualifiedNameWithDifferentNameSpaceAndExtendTheType(Type type, string nameSpace, string extension)
        {
            return GetFullyQualifiedNameWithDifferentNameSpaceAndExtendTheType(GetFullyQualifiedName(type), nameSpace, extension);
        }

        public static string GetFullyQualifiedNameWithDifferentNameSpaceAndExtendTheType(string fullyQualifiedName, string nameSpace, string extension)
        {
            return nameSpace + "." + GetTypeNameFromFullyQualifiedName(fullyQualifiedName) + extension;
        }

        #endregion

        #region Methods

        /// <summary>
        /// "DeclaringType|MethodName|ParameterType|..." with the fully qualified type names.
        /// </summary>
        public static string GetFullyQualifiedName(MethodInfo method)
        {
            if (method == null)
            {
                return null;
            }
            var parts = new List<string> { GetFullyQualifiedName(method.DeclaringType), method.Name };
            parts.AddRange(method.GetParameters().Select(p => GetFullyQualifiedName(p.ParameterType)));
            return string.Join(MethodPartSeparator.ToString(), parts);
        }

        /// <summary>
        /// Reads a name made by <see cref="GetFullyQualifiedName(MethodInfo)"/>; null when the type,
        /// a parameter type or the method is not found.
        /// </summary>
        public static MethodInfo GetMethodInfoFromFullyQualifiedName(string fullyQualifiedName)
        {
            if (string.IsNullOrWhiteSpace(fullyQualifiedName))
            {
                return null;
            }
            string[] parts = fullyQualifiedName.Split(MethodPartSeparator);
            Type declaringType = GetTypeFromFullyQualifiedName(parts[0]);
            if (declaringType == null || parts.Length < 2)
            {
                return null;
            }
            Type[] parameterTypes = parts.Skip(2).Select(GetTypeFromFullyQualifiedName).ToArray();
            if (parameterTypes.Any(t => t == null))
            {
                return null;
            }
            return declaringType.GetMethod(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, null, parameterTypes, null);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The first comma outside the brackets of generic arguments, which start the assembly part.
        /// </summary>
        private static int IndexOfAssemblySeparator(string fullyQualifiedName)
        {
            int depth = 0;
            for (int i = 0; i < fullyQualifiedName.Length; i++)
            {
                char c = fullyQualifiedName[i];
                if (c == '[') depth++;
                else if (c == ']') depth--;
                else if (c == ',' && depth == 0) return i;
            }
            return -1;
        }

        private static string GetAssemblyNameFromFullyQualifiedName(string fullyQualifiedName)
        {
            int separator = IndexOfAssemblySeparator(fullyQualifiedName);
            if (separator < 0)
            {
                return null;
            }
            string assemblyPart = fullyQualifiedName.Substring(separator + 1);
            int end = assemblyPart.IndexOf(',');
            return (end < 0 ? assemblyPart : assemblyPart.Substring(0, end)).Trim();
        }

        private static string RemoveGenericArguments(string typeName)
        {
            int bracket = typeName.IndexOf('[');
            return bracket < 0 ? typeName : typeName.Substring(0, bracket);
        }

        private static string StripGlobalPrefix(string typeName)
        {
            return typeName.StartsWith(GlobalPrefix, StringComparison.Ordinal) ? typeName.Substring(GlobalPrefix.Length) : typeName;
        }

        #endregion
    }
}
