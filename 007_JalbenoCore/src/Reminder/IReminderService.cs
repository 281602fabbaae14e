using System;
using System.Collections.Generic;

using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Reminder;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Reminder
{
    /// <summary>
    /// Provides a basic service for accessing reminders.
    /// </summary>
    public interface IReminderService
    {
        /// <summary>
        /// Gets all non-obsolete reminders for the specified <see cref="IReminderObject"/>.
        /// </summary>
        IList<ts_DataReminder> GetReminders(IReminderObject reminderObject);

        /// <summary>
        /// Saves the specified <paramref name="reminder"/>. Raises the <see cref="ReminderAdded"/>
        /// or <see cref="ReminderChanged"/> event depending on the data state of the specified
        /// <paramref name="reminder"/>.
        /// </summary>
        /// <param name="reminder">The <see cref="ts_DataReminder"/> reminder to save.</param>
        /// <returns>Returns <c>true</c> if the reminder could be saved; otherwise
        /// <c>false</c>.</returns>
        bool SaveReminder(ts_DataReminder reminder);

        /// <summary>
        /// Deletes the specified <paramref name="reminder"/>. Raises the <see cref="ReminderDeleted"/> event.
        /// </summary>
        /// <param name="reminder">The <see cref="ts_DataReminder"/> reminder to delete.</param>
        /// <returns>Returns <c>true</c> if the reminder could be deleted; otherwise
        /// <c>false</c>.</returns>
        bool DeleteReminder(ts_DataReminder reminder);

        /// <summary>
        /// Creates a new reminder, initialized with <see cref="IReminderObject"/>
        /// and <see cref="ts_DataUser"/>.
        /// </summary>
        /// <returns>Returns the newly created reminder.</returns>
        ts_DataReminder CreateNewReminder(IReminderObject reminderObject, ts_DataUser user);

        /// <summary>
        /// Schedules all active reminders of the current user.
        /// </summary>
        void ScheduleCurrentUsersActiveReminders();

        /// <summary>
        /// Shows the reminder dialog using the given <see cref="IReminderObjectHandler"/> to show
        /// the <paramref name="reminder"/>.
        /// </summary>
        /// <returns><c>True</c> on success, <c>false</c> on failure.</returns>
        bool ShowReminderDetailsDialog(ts_DataReminder reminder);

        /// <summary>
        /// Gets the <see cref="IReminderObjectHandler"/> required for processing the <see cref="ts_DataReminder"/>.
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        IReminderObjectHandler GetReminderObjectHandler(ts_DataReminder reminder);

        /// <summary>
        /// Occurs when current loged user's reminders are scheduled.
        /// </summary>
        event EventHandler CurrentUsersActiveRemindersScheduled;

        /// <summary>
        /// Occurs when a reminder is deleted.
        /// </summary>
        event EventHandler<ReminderDeletedEventArgs> ReminderDeleted;

        /// <summary>
        /// Occurs when reminder has changed.
        /// </summary>
        event EventHandler<ReminderChangedEventArgs> ReminderChanged;

        /// <summary>
        /// Occurs when a reminder is added.
        /// </summary>
        event EventHandler<ReminderAddedEventArgs> ReminderAdded;
    }
}
