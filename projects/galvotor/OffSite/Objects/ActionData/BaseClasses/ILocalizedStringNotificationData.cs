/*
 * Exposes a read-only localized notification text for action data.
 */
using galvotor.Library.Language.Objects;
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    [PublicAPI]
    public interface ILocalizedStringNotificationData
    {
        ILocalizedString NotificationText { get; }

    }
}
