using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A bonus offered in a department's duty roster (table BonusInDepartments), in its sort order.</summary>
    [ts_Table("BonusInDepartmentId", "BonusInDepartments", "BonusInDepartment")]
    public class ts_DataBonusInDepartment : ts_DataBase
    {
        public int BonusInDepartmentId => Get<int>("BonusInDepartmentId");
        public int BonusId { get => Get<int>("BonusId"); set => Set("BonusId", value); }
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }

        /// <summary>The bonus (Zulage).</summary>
        public ts_DataBonus Zulage => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBonus_C, ts_DataBonus>(BonusId);
    }
}
