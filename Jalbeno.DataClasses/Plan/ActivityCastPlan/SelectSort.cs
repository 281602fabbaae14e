namespace Jalbeno.DataClasses.Plan.ActivityCastPlan
{
    /// <summary>Which casts an activity cast plan prints and in which order (stored by name in the plan settings).</summary>
    public enum SelectSort
    {
        ActivityPrintCastLogic = 0,
        ActivityCastsWithLeporelloFlag = 1,
        Programmheft = 2,
        Leporello = 3,
    }
}
