/*
 * Localizable message contracts: a base with a key, localized text and description, and message
 * attributes; the error and system error forms each declare their own ErrorCode and ErrorType.
 */
using System.Collections.Generic;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Messages
{
    public interface ILocalizableMessageBase
    {
        string Key { get; set; }

        ILocalizedString Text { get; set; }

        ILocalizedString Description { get; set; }

        List<IMessageAttribute> MessageAttributes { get; set; }
    }

    public interface ILocalizableErrorMessage : ILocalizableMessageBase
    {
        string ErrorCode { get; set; }

        string ErrorType { get; set; }
    }

    public interface ILocalizableSystemErrorMessage : ILocalizableMessageBase
    {
        string ErrorCode { get; set; }

        string ErrorType { get; set; }
    }

    /// <summary>
    /// Information, success and warning messages carry no members beyond the base.
    /// </summary>
    public interface ILocalizableInformationMessage : ILocalizableMessageBase
    {
    }

    /// <summary>
    /// Success derives from information, so a success message fits wherever an information message
    /// is expected, such as InformationList in IBaseLocalizableResultWrapper.
    /// </summary>
    public interface ILocalizableSuccessMessage : ILocalizableInformationMessage
    {
    }

    public interface ILocalizableWarningMessage : ILocalizableMessageBase
    {
    }
}
