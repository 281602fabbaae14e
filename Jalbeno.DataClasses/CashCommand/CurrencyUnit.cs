namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>
    /// What the values of a currency count (Currencies.Unit): money, hours, days or a factor. The payroll export
    /// names the same units Amount, InHours and NumberOfDailyFees.
    /// </summary>
    public enum CurrencyUnit
    {
        Euro = 0,
        Hours = 1,
        Days = 2,
        Factor = 3,
        Amount = Euro,
        InHours = Hours,
        NumberOfDailyFees = Days,
    }
}
