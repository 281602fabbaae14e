/*
 * Describes a web calendar profile for transfer: its id, name, description, four link strings, an
 * edit-and-delete flag, a section id and a settings object for personal appointments. The settings
 * class switches four appointment kinds on or off and holds two day offsets. The DTO never creates
 * its Settings, so that property stays null until assigned.
 */
using System;

namespace Jalbeno.Shared.Contracts.WebCalendar
{
    public class WebCalendarProfileDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string WebcalsLink { get; set; }
        public string WebcalLink { get; set; }
        public string ExternalLink { get; set; }
        public string InternalLink { get; set; }
        public bool AllowEditAndDelete { get; set; }
        public string SectionId { get; set; }
        public PersonalAppointmentsWebCalendarSettings Settings { get; set; }
    }

    public class PersonalAppointmentsWebCalendarSettings
    {
        private const int DaysOffsetInPastDefault = 90;
        /// <summary>
        /// A new settings object therefore holds 90 in DaysOffsetInPast and 730 in
        /// DaysOffsetInFuture; both setters can overwrite them.
        /// </summary>
        private const int DaysOffsetInFutureDefault = 730;

        /// <summary>
        /// Every appointment kind starts included, so a caller must clear a flag explicitly to
        /// leave that kind out.
        /// </summary>
        public PersonalAppointmentsWebCalendarSettings()
        {
            this.IncludeCastAppointments = true;
            this.IncludeDutyRosterAppointments = true;
            this.IncludeAbsenceAppointments = true;
            this.IncludeTravelAppointments = true;
            this.DaysOffsetInPast = DaysOffsetInPastDefault;
            this.DaysOffsetInFuture = DaysOffsetInFutureDefault;
        }

        public bool IncludeCastAppointments { get; set; }
        public bool IncludeTravelAppointments { get; set; }
        public bool IncludeDutyRosterAppointments { get; set; }
        public bool IncludeAbsenceAppointments { get; set; }
        public int DaysOffsetInPast { get; set; }
        public int DaysOffsetInFuture { get; set; }
    }

    /// <summary>
    /// Marked obsolete; adds a Settings property of the same type the DTO carries.
    /// </summary>
    [Obsolete]
    public class PersonalAppointmentsWebCalendarProfile : WebCalendarProfile
    {
        public PersonalAppointmentsWebCalendarSettings Settings { get; set; }
    }
}
