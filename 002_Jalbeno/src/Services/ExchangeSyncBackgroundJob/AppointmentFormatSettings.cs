/*
 * Format strings evaluated per shift for appointment body and subject.
 */
namespace Jalbeno.Services.ExchangeSyncBackgroundJob;

public class AppointmentFormatSettings
{
    public string BodyFormat { get; set; }
    public string SubjectFormat { get; set; }
}
