using System;

namespace galvotor.Library.Attributes.Security
{
    /// <summary>
    /// Allows a method only to callers whose principal has <see cref="Role"/> or one of
    /// <see cref="Roles"/>; with neither set, any authenticated caller. Several attributes on one
    /// method are alternatives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CustomPrincipalPermissionAttribute : Attribute
    {
        public string Role { get; set; }

        public string[] Roles { get; set; }
    }
}
