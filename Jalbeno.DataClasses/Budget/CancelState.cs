namespace Jalbeno.DataClasses.Budget
{
    /// <summary>Whether an order is canceled (Orders.IsCanceled; an empty value is not canceled).</summary>
    public enum CancelState : byte
    {
        NotCanceled = 0,
        ttCanceled = 1,
    }
}
