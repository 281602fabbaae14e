namespace Jalbeno.DataClasses.Reminder
{
    /// <summary>An object reminders can be set on.</summary>
    public interface IReminderObject
    {
    }
}
