namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Whether a cost type books costs or income (ProductionCostTypes.IsIncome).</summary>
    public enum CostIncome
    {
        Cost = 0,
        Costs = Cost,
        Income = 1,
    }
}
