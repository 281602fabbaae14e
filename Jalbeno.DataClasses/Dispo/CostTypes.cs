namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Whether a production cost type books costs or income (ProductionCostTypes.IsIncome), as a filter of cost lists.</summary>
    public enum CostTypes : short
    {
        Costs = 0,
        Income = 1,
    }
}
