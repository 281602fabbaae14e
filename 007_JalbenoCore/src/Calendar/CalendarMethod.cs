namespace Jalbeno.Core.Calendar
{
    /// <summary>
    /// iCalendar METHOD value written into the exported calendar.
    /// </summary>
    public enum CalendarMethod
    {
        /// <summary>
        /// METHOD:PUBLISH
        /// Just add the events, there is no confirmation/acknowledgement.
        /// </summary>
        Publish,

        /// <summary>
        /// METHOD:REQUEST	
        /// The end user is supposed to confirm the events.
        /// Actually not supported/realized by Outlook.
        /// </summary>
        Request,

        /// <summary>
        /// No method asked for (a web calendar's subscription): written as METHOD:PUBLISH.
        /// </summary>
        Unknown
    }
}
