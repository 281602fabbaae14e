using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>What one department notes for a production, for all seasons (Season null) or for one.</summary>
    public class ProductionDepartmentInfo : IProductionDepartmentInformation
    {
        public int DepartmentId { get; set; }
        public ts_DataDepartment Department => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(DepartmentId);
        public ts_DataSeason Season { get; set; }
        public string Note { get; set; }
        public string Note2 { get; set; }
        public double? ShiftCount { get; set; }
    }
}
