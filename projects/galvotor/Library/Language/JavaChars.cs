namespace galvotor.Library.Language
{
    /// <summary>
    /// Fixed characters and texts shared by the library code.
    /// </summary>
    public static class JavaChars
    {
        /// <summary>
        /// Separates the members of a path such as "Customer.Company.Name".
        /// </summary>
        public const char Period = '.';

        /// <summary>
        /// Message of the exception thrown by a setter whose value is owned by another object.
        /// </summary>
        public const string DoNotChangeValueHere = "This value can not be changed here.";
    }
}
