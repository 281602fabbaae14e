namespace Jalbeno.DataClasses.Reminder
{
    /// <summary>A reminder on an object (activity, person, ...) for a user (table Reminders).</summary>
    [ts_Table("ReminderId", "Reminders", "Reminder")]
    public class ts_DataReminder : ts_DataBase
    {
        /// <summary>The kind of object a reminder is on; each kind has its handler.</summary>
        public enum ObjectType
        {
            None = 0,
        }

        public int ReminderId => Get<int>("ReminderId");
    }
}
