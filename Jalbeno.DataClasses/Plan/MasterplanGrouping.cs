namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The unit a master plan starts a new section with.</summary>
    public enum MasterplanGrouping
    {
        All = 0,
        Day = 1,
        Week = 2,
        Month = 3,
        ActivityType = 4,
    }
}
