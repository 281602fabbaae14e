namespace Jalbeno.DataClasses.Global
{
    /// <summary>Where the title colours of an activity come from.</summary>
    public enum ActivityColorSource
    {
        OnlyActivity = 0,
        OnlyGenre = 1,
        ActivityAndGenre = 2,
        FromActivityType = 3,
    }
}
