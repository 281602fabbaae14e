/*
 * Maps one calendar note row of the Calendars table, keyed by CalenderId.
 */
using System;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A calendar note of one day (table Calendars).</summary>
    [ts_Table("CalenderId", "Calendars", "Calendar")]
    public class ts_DataCalendar : ts_DataBase
    {
        public int CalenderId => Get<int>("CalenderId");
        /// <summary>
        /// Setting 5 May 18:30 stores 5 May 00:00, so filters on whole days match the note.
        /// </summary>
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public string Memo { get => Get<string>("Memo"); set => Set("Memo", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
    }
}
