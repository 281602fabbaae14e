/*
 * Forwards toast and infobar notifications by publishing them on the injected event aggregator, so
 * subscribers to DisplayToastNotificationEvent or DisplayInfoBarEvent receive the data; the
 * service keeps no other state.
 */
using Jalbeno.Core.Events;
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Notification
{
    /// <summary>
    ///     Application notification service
    /// </summary>
    public class ApplicationNotificationService : IApplicationNotificationService
    {
        private readonly IEventAggregator m_eventAggregator;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="eventAggregator">Event aggregator</param>
        public ApplicationNotificationService(IEventAggregator eventAggregator)
        {
            m_eventAggregator = eventAggregator;
        }

        /// <inheritdoc />
        public void PublishToastNotification(IToastNotificationData notificationData)
        {
            // The data is handed on unchanged, and how it is shown is left to the event's
            // subscribers.
            m_eventAggregator.GetEvent<DisplayToastNotificationEvent>().Publish(notificationData);
        }

        /// <inheritdoc />
        public void PublishInfoBarNotification(IInfoBarData infoBarData)
        {
            m_eventAggregator.GetEvent<DisplayInfoBarEvent>().Publish(infoBarData);
        }
    }
}
