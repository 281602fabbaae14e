namespace Jalbeno.Framework.Tools.Reporting
{
    /// <summary>
    /// Order of the productions in a production plan.
    /// </summary>
    public enum ProductionPlanSorting
    {
        Title = 0,
        PremiereDate = 1,
        FirstperformanceDate = 2,
        FolderCode = 3,
    }
}
