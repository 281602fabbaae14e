/*
 * One appointment built from a work shift: times, texts, all-day flag and a WS_-prefixed id.
 */
using System;

namespace Jalbeno.Services.ExchangeSyncBackgroundJob;

public class AppointmentData
{
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
    public bool IsAllDay { get; set; }
    public string Id { get; set; }
}
