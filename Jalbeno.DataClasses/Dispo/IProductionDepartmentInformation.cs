using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>What one department notes for a production, for all seasons or for one.</summary>
    public interface IProductionDepartmentInformation
    {
        ts_DataDepartment Department { get; }
        /// <summary>The season the information holds for; null for all seasons.</summary>
        ts_DataSeason Season { get; }
        string Note { get; }
        string Note2 { get; }
        double? ShiftCount { get; }
    }
}
