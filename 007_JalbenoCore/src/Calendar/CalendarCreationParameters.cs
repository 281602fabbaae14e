using System.Collections.Generic;
using Jalbeno.Framework;

namespace Jalbeno.Core.Calendar
{
    /// <summary>
    /// Parameters of a calendar export, set by the caller; by default a published Gregorian calendar whose events
    /// show as busy.
    /// </summary>
    public class CalendarCreationParameters : ICalendarCreationParameters
    {
        public string CalendarName { get; set; }

        public string CalendarDescription { get; set; }

        public int? UpdateInterval { get; set; }

        public IEnumerable<ICalendarEventData> CalendarEvents { get; set; }

        public CalendarMethod Method { get; set; } = CalendarMethod.Publish;

        public string Scale { get; set; } = "GREGORIAN";

        public bool AddJalbenoCategory { get; set; }

        public BusyState Transparency { get; set; } = BusyState.Busy;
    }
}
