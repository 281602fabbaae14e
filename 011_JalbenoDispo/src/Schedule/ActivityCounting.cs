namespace Jalbeno.Dispo
{
    /// <summary>What a calendar counts per day: all activities (appointments) or only the performances.</summary>
    public enum ActivityCounting
    {
        Termine,
        Performances
    }
}
