namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A plan that can be written as CSV: its layout and the CSV format.</summary>
    public interface IExportablePlan
    {
        ts_DataPlanLayout Plan { get; }
        string RowSeparator { get; }
        char ColumnSeparator { get; }
        /// <summary>The character values are enclosed in; '\0' for none.</summary>
        char ValueDelimiter { get; }
        bool AlwaysDelimit { get; }
    }
}
