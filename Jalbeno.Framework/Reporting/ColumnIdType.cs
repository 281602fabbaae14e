namespace Jalbeno.Framework.Reporting
{
    /// <summary>The type of the id behind a report column's value.</summary>
    public enum ColumnIdType
    {
        None,
        Int
    }
}
