namespace Jalbeno.Framework
{
    /// <summary>
    /// What appointments are booked on (a person, a room, a vehicle).
    /// </summary>
    public interface IAppointmentResource
    {
    }
}
