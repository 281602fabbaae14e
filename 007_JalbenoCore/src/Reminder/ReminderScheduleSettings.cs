/*
 * Reminder refresh settings kept as XML; automatic refresh is on by default, with an interval of
 * 15 minutes.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.Reminder
{
    [XmlRoot]
    [SettingsInfo("Reminder", "ReminderScheduleSettings")]
    public class ReminderScheduleSettings
    {
        public bool EnableAutomaticRefresh { get; set; } = true;
        public int IntervalMinutes { get; set; } = 15;
    }
}
