namespace Jalbeno.DataClasses
{
    /// <summary>What a working-time booking type books (WorkingTimeBookingTypes.BookingCategory).</summary>
    public enum BookingCategories
    {
        WorkingTime = 0,
        Absence = 1,
        Correction = 2,
    }
}
