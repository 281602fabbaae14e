namespace Jalbeno.DataClasses.Perso
{
    /// <summary>What a time account budget is checked against (TimeAccountBudgets.BudgetBase): the closed month values, or all values so far.</summary>
    public enum BudgetBase : byte
    {
        Actually = 0,
        Rapidly = 1,
    }
}
