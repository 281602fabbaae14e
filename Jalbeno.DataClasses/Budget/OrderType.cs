namespace Jalbeno.DataClasses.Budget
{
    /// <summary>The kind of an order (Orders.OrderType); its values are the stored numbers.</summary>
    public enum OrderType : byte { }
}
