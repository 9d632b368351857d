/*
 * Tests two values for equality with the == operator chosen at runtime for their actual types.
 */
using Microsoft.CSharp.RuntimeBinder;

namespace galvotor.Library.Mapping.Helpers
{
    public static class CompareHelper
    {
        public static bool AreEqual(object obj1, object obj2)
        {
            if (obj1 is null && obj2 is null)
            {
                return true;
            }
            if (obj1 is null || obj2 is null)
            {
                return false;
            }

            try
            {
                // When no == operator binds for the pair, such as int against string, the binder
                // throws and the result is false.
                return ((dynamic)obj1 == (dynamic)obj2);
            }
            catch (RuntimeBinderException)
            {
                return false;
            }
        }
    }
}
