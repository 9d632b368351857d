/*
 * Returns the assembly that defines DBTable, located through the type itself rather than by
 * assembly name.
 */
using galvotor.Storage.Sqlite.SelfContained.Entities;
using System.Reflection;

namespace galvotor.Storage.Sqlite.SelfContained
{
    public static class SelfContainedData
    {
        public static Assembly GetSelfContainedAssembly()        {
            return typeof(DBTable).Assembly;
        }
    }
}
