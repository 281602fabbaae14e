namespace Jalbeno.DataClasses.Warnings
{
    /// <summary>A data warning found by a warning check (table Warnings).</summary>
    [ts_Table("WarningId", "Warnings", "Warning")]
    public class ts_DataWarning : ts_DataBase
    {
        public int WarningId => Get<int>("WarningId");
    }
}
