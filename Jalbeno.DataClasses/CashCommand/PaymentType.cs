namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>How a position is paid out (CashCommandPos.PaymentType): by bank transfer, the default, which needs no mention.</summary>
    public enum PaymentType
    {
        Transfer = 0,
        None = Transfer,
    }
}
