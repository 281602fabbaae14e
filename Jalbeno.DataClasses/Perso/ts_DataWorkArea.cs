using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A work area of a department (table WorkAreas).</summary>
    [ts_Table("WorkAreaId", "WorkAreas", "WorkArea")]
    public class ts_DataWorkArea : ts_DataBase
    {
        public int WorkAreaId => Get<int>("WorkAreaId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        /// <summary>The block the work area is printed in (daily rosters sort by it).</summary>
        public int BlockNo { get => Get<int>("BlockNo"); set => Set("BlockNo", value); }
        /// <summary>Whether a printed roster starts a new page before the work area.</summary>
        public bool PageBreakBefore { get => Get<bool>("PageBreakBefore"); set => Set("PageBreakBefore", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        public ts_DataDepartment Department => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(DepartmentId);

        public override string ToString() => Name;
    }
}
