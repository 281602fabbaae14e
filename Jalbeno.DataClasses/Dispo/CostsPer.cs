namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Whether a cost type is charged once per production or for each performance.</summary>
    public enum CostsPer
    {
        PerProduction = 0,
        PerPerformance = 1,
    }
}
