namespace Jalbeno.DataClasses.Budget
{
    /// <summary>Whether a cash fund position takes money in or pays it out.</summary>
    public enum CashFundPositionType
    {
        Income = 0,
        Expense = 1,
    }
}
