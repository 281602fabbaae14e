using System.Drawing;
using System.Threading.Tasks;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Events;
using Jalbeno.Core.Localization;
using Jalbeno.Core.TaskScheduler;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Notification
{
    /// <summary>
    ///     Toast notification service
    /// </summary>
    public interface IApplicationNotificationService
    {
        /// <summary>
        ///     Publish a toast notification
        /// </summary>
        /// <param name="notificationData">Notification data</param>
        void PublishToastNotification(IToastNotificationData notificationData);

        /// <summary>
        ///     Publish an inforbar notification
        /// </summary>
        /// <param name="infoBarData">Infobar data</param>
        void PublishInfoBarNotification(IInfoBarData infoBarData);
    }

    /// <summary>
    ///     Button configuration for toast notifications
    /// </summary>
    public class ToastNotificationButtonConfiguration
    {
        /// <summary>
        ///     Name of the button
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Tooltip of the button
        /// </summary>
        [LocalizationRequired]
        public string ToolTip { get; set; }

        /// <summary>
        ///     Image of the button
        /// </summary>
        public Image Image { get; set; }
    }

    /// <summary>
    ///     Event to display a toast notification
    /// </summary>
    public class DisplayToastNotificationEvent : CompositeEvent<IToastNotificationData>
    {
    }

    /// <summary>
    ///     A task to be executed to show an application notification
    /// </summary>
    public class ShowNotificationTask : TaskScheduler.ITask, IConfigurable<object>
    {
        /// <summary>
        /// Executing the task publishes the toast data given by the last Configure call.
        /// </summary>
        private readonly IApplicationNotificationService m_applicationNotificationService;
        private IToastNotificationData m_toastNotificationData;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="applicationNotificationService"></param>
        public ShowNotificationTask(IApplicationNotificationService applicationNotificationService)
        {
            m_applicationNotificationService = applicationNotificationService;
        }

        /// <inheritdoc />
        public Task Execute(ITaskExecutionContext context)
        {
            // Publishing runs on a thread pool thread, so subscribers are invoked off the calling
            // thread and may need to marshal to the UI thread themselves.
            return Task.Run(() => m_applicationNotificationService.PublishToastNotification(m_toastNotificationData));
        }

        /// <inheritdoc />
        public void Configure(object configuration)
        {
            // The configuration object must implement IToastNotificationData, or this cast throws
            // InvalidCastException; null passes through, and Execute would then publish null.
            m_toastNotificationData = (IToastNotificationData)configuration;
        }

        /// <inheritdoc />
        public string SettingsType { get; }
    }
}
