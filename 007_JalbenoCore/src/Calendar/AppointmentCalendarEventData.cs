/*
 * Adapts one appointment to calendar event data. Every property reads the appointment on each
 * access, so the values always match the appointment's current ones.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Calendar
{
    /// <summary>
    /// A calendar event over an appointment. Summary and description come from the given providers, else from the
    /// appointment's subject and description; its key gives the event's id.
    /// </summary>
    public class AppointmentCalendarEventData : ICalendarEventData
    {
        private readonly IAppointment m_appointment;
        private readonly Func<IAppointment, string> m_descriptionProvider;
        private readonly Func<IAppointment, string> m_subjectProvider;

        public AppointmentCalendarEventData([NotNull] IAppointment appointment, [CanBeNull] Func<IAppointment, string> descriptionProvider,
            [CanBeNull] Func<IAppointment, string> subjectProvider)
        {
            // Only the appointment is required; either provider may be null.
            m_appointment = appointment ?? throw new ArgumentNullException(nameof(appointment));
            m_descriptionProvider = descriptionProvider;
            m_subjectProvider = subjectProvider;
        }

        /// <summary>
        /// An empty or missing category gives null, not an empty list; otherwise the result is a
        /// one-element list.
        /// </summary>
        public IEnumerable<string> Categories => string.IsNullOrEmpty(m_appointment.Category) ? null : new[] { m_appointment.Category };

        /// <summary>
        /// The provider is called again on every read; its result is not cached.
        /// </summary>
        public string Description => m_descriptionProvider != null ? m_descriptionProvider(m_appointment) : m_appointment.Description;

        public string Summary => m_subjectProvider != null ? m_subjectProvider(m_appointment) : m_appointment.AppointmentSubject;

        public DateTime Start => m_appointment.Start;

        public DateTime End => m_appointment.End;

        public string Location => m_appointment.Location;

        /// <summary>
        /// The appointment's key is the event id, so the same appointment exported twice keeps its
        /// id.
        /// </summary>
        public string UniqueId => m_appointment.Key;

        /// <summary>
        /// Fixed at 0 for every event.
        /// </summary>
        public int Sequence => 0;
    }
}
