/*
 * Publishes application notifications either as toast messages or as info bars.
 */
using Jalbeno.Core.Events;

namespace Jalbeno.Core.Notification
{
    public interface IApplicationNotificationService
    {
        void PublishToastNotification(IToastNotificationData notificationData);

        void PublishInfoBarNotification(IInfoBarData infoBarData);
    }
}
