namespace Jalbeno.DataClasses.Budget
{
    /// <summary>What canceling an order in an approval step does (OrderValidationApprovalStatuses.CancelBehavior); its values are the stored numbers.</summary>
    public enum OrderCancelBehaviour { }
}
