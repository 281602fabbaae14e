namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Where a report column's payout rule puts the value above its threshold.</summary>
    public enum tsColumnOutputTarget
    {
        /// <summary>Paid out of the column's time account.</summary>
        TimeAccount = 0,
        /// <summary>Transferred into another time account.</summary>
        OtherTimeAccount = 1,
    }
}
