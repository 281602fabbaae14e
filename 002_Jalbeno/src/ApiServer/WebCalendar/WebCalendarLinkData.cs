namespace Jalbeno.ApiServer.WebCalendar;

/// <summary>
/// The links of one calendar profile: the relative one inside the app, the absolute one for outside callers and its
/// webcal/webcals forms (WebcalsLink empty unless the caller came over https).
/// </summary>
public class WebCalendarLinkData
{
    public string InternalLink { get; set; }
    public string ExternalLink { get; set; }
    public string WebcalLink { get; set; }
    public string WebcalsLink { get; set; }
}
