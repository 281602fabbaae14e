namespace Jalbeno.DataClasses
{
    /// <summary>Whether the traveler pays a travel step himself (and is paid back): not stated, paid by the traveler, or not.</summary>
    public enum PayedByTravelerStatus
    {
        NotSet = 0,
        Payed = 1,
        NotPayed = 2,
    }
}
