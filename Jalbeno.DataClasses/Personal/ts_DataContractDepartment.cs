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

        /// <summary>The contract row the assignment was read through; null when read on its own.</summary>
        internal ts_DataContract OwnerContract { get; set; }

        public ts_DataContract Contract => OwnerContract is { } owner && owner.ContractId == ContractId ? owner : ts_evt.DataCache.ContainsPrimaryKey<ts_DataContract>(ContractId)
            ? ts_evt.DataCache.GetDataByPrimaryKey<ts_DataContract_C, ts_DataContract>(ContractId)
            : ts_evt.DataCache.GetLoadedRow<ts_DataContract_C, ts_DataContract>(Connection, ContractId);
        public ts_DataWorkArea WorkArea => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkArea_C, ts_DataWorkArea>(WorkAreaId);

        /// <summary>The assignment's sort (order) number.</summary>
        public short Sort => SortKey;

        public int? PrimaryRoleTypeId { get => Get<int?>("PrimaryRoleTypeId"); set => Set("PrimaryRoleTypeId", value); }
        /// <summary>The work area group (role type) the person mainly works in; null when none is set.</summary>
        public Jalbeno.DataClasses.Dispo.ts_DataRoleType PrimaryWorkAreaGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Dispo.ts_DataRoleType_C, Jalbeno.DataClasses.Dispo.ts_DataRoleType>(PrimaryRoleTypeId);
        /// <summary>Whether the contract shows only in this work area's department.</summary>
        public bool IsOnlyVisibeInDepartment { get => Get<bool?>("IsOnlyVisibeInDepartment") ?? false; set => Set("IsOnlyVisibeInDepartment", value); }
        public System.Drawing.Color BackColor { get => System.Drawing.Color.FromArgb(Get<int>("BackColor")); set => Set("BackColor", value.ToArgb()); }
        public System.Drawing.Color ForeColor { get => System.Drawing.Color.FromArgb(Get<int>("ForeColor")); set => Set("ForeColor", value.ToArgb()); }
        /// <summary>The contracts whose work area assignment copies its shifts from this contract (CopyShiftFromContractId).</summary>
        public System.Collections.Generic.IList<ts_DataContract> CopyShiftToContracts => IsNew ? new System.Collections.Generic.List<ts_DataContract>()
            : System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(
                new ts_DataContractDepartment_C(Connection ?? ts_evt.aktConnection, new ByColumn("CopyShiftFromContractId", ContractId)), n => n.Contract)));
    }
}
