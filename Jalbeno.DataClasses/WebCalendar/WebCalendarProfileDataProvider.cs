namespace Jalbeno.DataClasses.WebCalendar
{
    /// <summary>Describes a provider a calendar profile can draw its appointments from.</summary>
    public class WebCalendarProfileDataProvider
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
    }
}
