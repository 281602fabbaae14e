namespace Jalbeno.ApiServer.WorkingTImeBookings
{
    /// <summary>
    /// One working time booking of a person (a clocking), with its type.
    /// </summary>
    public record WorkingTimeBookingDto(int WorkingTimeBookingId, WorkingTimeBookingTypeDto WorkingTimeBookingType, string Note, DateTime TimeStamp);
}
