namespace Jalbeno.DataClasses.Dispo.History
{
    /// <summary>Which histories are shown: the cast history, the activity history or both.</summary>
    public enum CastOrActivities
    {
        Both = 0,
        OnlyCasts = 1,
        OnlyActivities = 2,
    }
}
