using System.Globalization;

namespace galvotor.Library.Mapping.Helpers
{
    /// <summary>
    /// Message texts of the mapping helpers; {n} marks the values filled in by FormatDbString.
    /// </summary>
    internal static class Resources
    {
        internal const string MapperHelperResourcesStringsInvalidSetObjectType = "A value can not be written to a mapping object of type {0}.";
        internal const string MapperHelperResourcesStringsInvalidGetSourceValueFromMappingObject = "A value can not be read from a mapping object of type {0}.";
        internal const string MapperHelperResourcesStringsInvalidGetSourceValueFromMappingType = "The mapping object type {0} is not supported.";
        internal const string MapperHelperResourcesStringsGetObjectsFailed = "Reading the value from {0} failed (object {1}, value {2}).";
        internal const string MapperHelperResourcesStringsSetObjectFailed = "Writing the value {0} failed (object {1}, value {2}).";

        /// <summary>
        /// The text with its {n} markers replaced by the values (invariant culture).
        /// </summary>
        internal static string FormatDbString(this string format, params object[] values)
        {
            return string.Format(CultureInfo.InvariantCulture, format, values);
        }
    }
}
