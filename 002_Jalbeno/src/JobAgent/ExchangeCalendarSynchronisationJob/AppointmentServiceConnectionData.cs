/*
 * Holds an address, user name and password that are set only during initialization.
 */
namespace Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;





public class AppointmentServiceConnectionData
{
    public string Address { get; init; }

    public string UserName { get; init; }

    public string Password { get; init; }
}
