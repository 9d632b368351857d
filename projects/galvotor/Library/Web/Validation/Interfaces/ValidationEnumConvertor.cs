/*
 * Translates between ValidationAttributeEnum values and the attribute types held in
 * ValidationTypes, in both directions. ConvertToType throws for an enum value it has no case for.
 * ConvertTypeToEnum returns null for an unknown type. The generic overload uses the runtime type
 * of an instance, so an attribute object can be passed directly to find its enum value.
 */
using galvotor.Library.Attributes.UI;
using System.ComponentModel.DataAnnotations;
using System;

namespace galvotor.Library.Web.Validation.Interfaces
{
    public static class ValidationEnumConvertor
    {
        public static Type ConvertToType(ValidationAttributeEnum validation)
        {


            switch (validation)
            {
                case ValidationAttributeEnum.IsRequired:
                    return ValidationTypes.Required;
                case ValidationAttributeEnum.IsEmail:
                    return ValidationTypes.Email;
                case ValidationAttributeEnum.IsStrongPassword:
                    return ValidationTypes.StrongPassword;
                // IsIp maps to a type here, and ConvertTypeToEnum maps IsIpAttribute back to IsIp.
                case ValidationAttributeEnum.IsIp:
                    return ValidationTypes.IsIp;

                case ValidationAttributeEnum.IsHtml:
                    return ValidationTypes.IsHtml;

                default:
                    // The message appends the enum value's name, or its number for a value outside
                    // the declared members.
                    throw new Exception("Could not convert Type from enum." + validation.ToString());
            }



        }

        public static ValidationAttributeEnum? ConvertTypeToEnum<T>(T sourceType)
        {
            // Uses the runtime type, not T; a null reference here throws when GetType is called.
            return ConvertTypeToEnum(sourceType.GetType());
        }
        public static ValidationAttributeEnum? ConvertTypeToEnum(Type sourceType)
        {
            // Types are compared by identity, so a subclass of a listed attribute does not match
            // and yields null.
            if (sourceType == ValidationTypes.Required)
            {
                return ValidationAttributeEnum.IsRequired;
            }
            else if (sourceType == ValidationTypes.Email)
            {
                return ValidationAttributeEnum.IsEmail;
            }
            else if (sourceType == ValidationTypes.StrongPassword)
            {
                // StrongPassword is RegularExpressionAttribute, so every regular-expression
                // attribute, whatever its pattern, maps back to IsStrongPassword.
                return ValidationAttributeEnum.IsStrongPassword;
            }
            else if (sourceType == ValidationTypes.IsHtml)
            {
                return ValidationAttributeEnum.IsHtml;
            }
            else if (sourceType == ValidationTypes.IsIp)
            {
                return ValidationAttributeEnum.IsIp;
            }
            else
            {
                return null;
            }

        }
    }
}
