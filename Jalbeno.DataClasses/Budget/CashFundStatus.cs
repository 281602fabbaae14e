namespace Jalbeno.DataClasses.Budget
{
    /// <summary>The approval status of a cash fund position: open until it is accepted.</summary>
    public enum CashFundStatus
    {
        Open = 0,
        Accepted = 10,
    }
}
