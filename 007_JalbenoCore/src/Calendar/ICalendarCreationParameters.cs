using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Calendar
{
    /// <summary>
    /// Contains all the parameters that control the calendar creation
    /// </summary>
    public interface ICalendarCreationParameters
    {
        /// <summary>
        /// Gets the (X-WR-CALNAME) name of the calendar
        /// </summary>
        [CanBeNull]
        string CalendarName { get; }

        /// <summary>
        /// Gets the (X-WR-CALDESC) description of the calendar
        /// </summary>
        [CanBeNull]
        string CalendarDescription { get; }

        /// <summary>
        /// Gets the (REFRESH-INTERVAL:VALUE=DURATION) refresh interval
        /// </summary>
        [CanBeNull]
        int? UpdateInterval { get; }

        /// <summary>
        /// Events to write into the calendar; may be null, giving a calendar without events.
        /// </summary>
        [CanBeNull]
        IEnumerable<ICalendarEventData> CalendarEvents { get; }

        /// <summary>
        /// Gets the calendar method (METHOD:PUBLISH|REQUEST)
        /// </summary>
        CalendarMethod Method { get; }

        /// <summary>
        /// Gets the format type (SCALE:Calculation)
        /// </summary>
        string Scale { get; }

        /// <summary>
        /// Gets the flag that determines whether to add Jalbeno category (CATEGORIES) to all the events.
        /// </summary>
        bool AddJalbenoCategory { get; }

        /// <summary>
        /// Gets the value for the transparency (TRANSP) of the events.
        /// </summary>
        BusyState Transparency { get; }
    }
}
