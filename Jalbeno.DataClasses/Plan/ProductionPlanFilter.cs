namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Which activities a production plan column shows: none filtered, those of the production (only, or active), overlapping ones, all.</summary>
    public enum ProductionPlanFilter
    {
        None = 0,
        All = 1,
        AllActivities = 2,
        Production = 3,
        ProductionOnly = 4,
        ActiveProduction = 5,
        Overlapping = 6,
    }
}
