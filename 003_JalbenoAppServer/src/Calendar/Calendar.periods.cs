/*
 * Defines the ways appointments can be counted, where zero means no counting.
 */
namespace Jalbeno.AppServer.Calendar
{
    public enum eAppointmentCountingMethod
    {
        NoCount = 0,
        AllCount = 1,
        Performance = 2,
        Duties = 3,
    }
}
