/*
 * Lists the attribute types that ValidationEnumConvertor maps to and from. The fields are public
 * and writable, so reassigning one changes both directions of that mapping.
 */
using galvotor.Library.Attributes.UI;
using System;
using System.ComponentModel.DataAnnotations;

namespace galvotor.Library.Web.Validation.Interfaces
{
    public static class ValidationTypes
    {
        public static Type Required = typeof(RequiredAttribute);
        public static Type Email = typeof(EmailAddressAttribute);
        public static Type StrongPassword = typeof(RegularExpressionAttribute);
        public static Type IsIp = typeof(IsIpAttribute);
        public static Type IsHtml = typeof(IsHtmlAttribute);

    }
}
