using System;
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Calendar
{
    /// <summary>
    /// Represents a single event in the Calendar.
    /// </summary>
    public interface ICalendarEventData
    {
        /// <summary>
        /// Gets the (CATEGORIES) categories for this event.
        /// </summary>
        [CanBeNull]
        IEnumerable<string> Categories { get; }

        /// <summary>
        /// Gets a specific description (DESCRIPTION) of this event.
        /// </summary>
        [CanBeNull]
        string Description { get; }

        /// <summary>
        /// Gets a specific summary (SUMMARY) of this event.
        /// </summary>
        [CanBeNull]
        string Summary { get; }

        /// <summary>
        /// Gets the starting date (and time) (DTSTART) of this event.
        /// </summary>
        DateTime Start { get; }

        /// <summary>
        /// Gets the end date (and time) (DTEND) of this event.
        /// </summary>
        DateTime End { get; }

        /// <summary>
        /// Gets the location (LOCATION) of this event.
        /// </summary>
        [CanBeNull]
        string Location { get; }

        /// <summary>
        /// Gets the unique id (UID) for this event.
        /// </summary>
        string UniqueId { get; }

        /// <summary>
        /// Gets the sequence (SEQUENCE) of this event (defaults to 0).
        /// </summary>
        int Sequence { get; }
    }
}
