/*
 * Five validation checks, with IsRequired first as value zero.
 */
namespace galvotor.Library.Web.Validation.Interfaces
{
    public enum ValidationAttributeEnum
    {
        IsRequired = 0,
        IsEmail,
        IsStrongPassword,
        IsIp,
        IsHtml
    }
}
