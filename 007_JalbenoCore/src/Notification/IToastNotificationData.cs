/*
 * Data for one toast notification: an Id, a localized caption and message, an optional image and
 * button configurations. It also takes callbacks for a click on the toast, and for a click on a
 * button, which passes the button name and returns a bool.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Notification
{
    [SuppressMessage("ReSharper", "PossibleInterfaceMemberAmbiguity")]
    public interface IToastNotificationData
    {
        string Id { get; }

        [LocalizationRequired]
        string Caption { get; }

        [LocalizationRequired]
        string Message { get; }

        [CanBeNull]
        Image Image { get; }

        void ToastNotificationClicked();

        bool ToastNotificationButtonClicked(string buttonName);

        IEnumerable<ToastNotificationButtonConfiguration> GetButtonConfigurations();
    }
}
