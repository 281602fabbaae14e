/*
 * Handles reminders of one reminder object type: it shows the object, describes it from the object
 * or a primary key, and gives an optional image.
 */
using System.Drawing;

using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Reminder;

namespace Jalbeno.Core.Reminder
{
    public interface IReminderObjectHandler
    {
        void ShowObject([CanBeNull] IReminderObject reminderObject);
        string GetDescription([CanBeNull] IReminderObject reminderObject, int primaryKey);
        [CanBeNull]
        Image GetImage();
        ts_DataReminder.ObjectType ReminderObjectType { get; }
    }
}
