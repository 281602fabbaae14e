namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Which part of a report column's value is put out.</summary>
    public enum tsColumnOutputSource
    {
        TotalValue = 0,
        ValueOverUntil = 1,
        ValueOverFrom = 2,
    }
}
