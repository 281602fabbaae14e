using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Export
{
    /// <summary>
    /// Settings for notifications on export execution
    /// </summary>
    [XmlRoot("ExportNotificationSettings")]
    [SettingsInfo("Export", "ExportNotification")]
    public class ExportNotificationSettings
    {
        /// <summary>
        /// True if write to log, false otherwise
        /// </summary>
        public bool WriteToLogEnabled { get; set; }
        /// <summary>
        /// True if notifications will be send as email, flase otherwise
        /// The email receiver(s) will be loaded as setting via <see cref="SettingsInfo"/> settings manager
        /// </summary>
        public bool SendEmailEnabled { get; set; }
        /// <summary>
        /// Condition when write to log has to be fired
        /// </summary>
        public ExportNotifyCondition WriteToLogCondition { get; set; }
        /// <summary>
        /// Condition when send email has to be fired
        /// </summary>
        public ExportNotifyCondition SendEmailCondition { get; set; }
        /// <summary>
        /// Email address for notifications from export
        /// </summary>
        public string EmailReceiver { get; set; }
    }
}
