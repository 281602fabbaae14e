using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The work area a contract is assigned to for a period (table ContractDepartments).</summary>
    [ts_Table("ContractDepartmentId", "ContractDepartments", "ContractDepartment")]
    public class ts_DataContractDepartment : ts_DataBase
    {
        public int ContractDepartmentId => Get<int>("ContractDepartmentId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int WorkAreaId { get => Get<int>("WorkAreaId"); set => Set("WorkAreaId", value); }
        public short SortKey { get => Get<short>("Sort"); set => Set("Sort", value); }
        public bool IsMainWorkArea { get => Get<bool>("IsMainWorkArea"); set => Set("IsMainWorkArea", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");
        /// <summary>The time the contract works in the work area (the period of the entry).</summary>
        public Zeitraum WorkAreaPeriod => Period;

        public ts_DataContract Contract => ts_evt.DataCache.ContainsPrimaryKey<ts_DataContract>(ContractId)
            ? ts_evt.DataCache.GetDataByPrimaryKey<ts_DataContract_C, ts_DataContract>(ContractId)
            : new ts_DataContract_C(Connection ?? ts_evt.aktConnection, ContractId).Find(_ => true);
        public ts_DataWorkArea WorkArea => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkArea_C, ts_DataWorkArea>(WorkAreaId);

        /// <summary>The assignment's sort (order) number.</summary>
        public short Sort => SortKey;
    }
}
