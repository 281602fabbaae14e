/*
 * Event arguments for reminder changes: a deletion carries only the reminder's id, while added and
 * changed carry the ts_DataReminder; added derives from changed, so code that takes changed
 * arguments also accepts added ones.
 */
using System;
using Jalbeno.DataClasses.Reminder;

namespace Jalbeno.Core.Reminder;

public class ReminderDeletedEventArgs : EventArgs
{
    public ReminderDeletedEventArgs(int reminderId)
    {
        ReminderId = reminderId;
    }

    public int ReminderId { get; }
}

public class ReminderAddedEventArgs : ReminderChangedEventArgs
{
    public ReminderAddedEventArgs(ts_DataReminder reminder) : base(reminder)
    {
    }
}

public class ReminderChangedEventArgs : EventArgs
{
    public ReminderChangedEventArgs(ts_DataReminder reminder)
    {
        Reminder = reminder;
    }

    public ts_DataReminder Reminder { get; }
}
