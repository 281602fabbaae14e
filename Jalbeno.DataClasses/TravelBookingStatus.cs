namespace Jalbeno.DataClasses
{
    /// <summary>The state of a travel booking (TravelStepStatuses.Status).</summary>
    public enum TravelBookingStatus : short
    {
        Created = 0,
        ReviewRequired = 1,
        Booked = 2,
        InUse = 3,
        Billed = 4,
        Canceled = 5,
        /// <summary>A void booking: never shown among a person's appointments.</summary>
        Void = 6,
    }
}
