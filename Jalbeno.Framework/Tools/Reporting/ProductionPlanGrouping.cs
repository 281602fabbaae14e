namespace Jalbeno.Framework.Tools.Reporting
{
    /// <summary>
    /// Grouping of the productions in a production plan.
    /// </summary>
    public enum ProductionPlanGrouping
    {
        None = 0,
        ByGenre = 1,
    }
}
