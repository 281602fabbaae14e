using System;

namespace Jalbeno.Shared.Contracts.WebCalendar
{
    /// <summary>
    /// A published web calendar: its public id (the link's id), name, description and the data provider that fills it.
    /// </summary>
    public class WebCalendarProfile
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string WebCalendarProfileDataProviderId { get; set; }
    }
}
