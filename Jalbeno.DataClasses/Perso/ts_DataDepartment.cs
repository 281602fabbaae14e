using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A department of the duty roster (table Departments).</summary>
    [ts_Table("DepartmentId", "Departments", "Department")]
    public class ts_DataDepartment : ts_DataBase
    {
        public int DepartmentId => Get<int>("DepartmentId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }

        /// <summary>The head of the department.</summary>
        public Personal.ts_DataPerson HeadOfDepartment => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Personal.ts_DataPerson_C, Personal.ts_DataPerson>(PersonId);

        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        public IList<ts_DataWorkArea> WorkAreas => ts_evt.DataCache.GetMasterDataList<ts_DataWorkArea_C, ts_DataWorkArea>().Where(n => n.DepartmentId == DepartmentId).OrderBy(n => n.Sort).ToList();

        /// <summary>The last month closed (month-end closing) for the department, stored as yyyymm; empty when none is.</summary>
        public Jalbeno.Framework.Tools.YearMonth MAYearMonth
        {
            get => Get<int?>("MAYearMonth") is int v && v > 0 ? new Jalbeno.Framework.Tools.YearMonth(v / 100, v % 100) : default;
            set => Set("MAYearMonth", value.IsEmpty ? null : value.Value);
        }

        /// <summary>The last day of the last closed month; DateTime.MinValue when no month is closed.</summary>
        public System.DateTime MonthClosedUntil => MAYearMonth.IsEmpty ? System.DateTime.MinValue : MAYearMonth.LastDay;

        public override string ToString() => Name;
        public int? DutyRosterReleaseModelId { get => Get<int?>("DutyRosterReleaseModelId"); set => Set("DutyRosterReleaseModelId", value); }
        /// <summary>The release model the department's roster periods follow; null when they are not released.</summary>
        public DutyRosterRelease.ts_DataDutyRosterReleaseModel DutyRosterReleaseModel => DutyRosterReleaseModelId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<DutyRosterRelease.ts_DataDutyRosterReleaseModel_C, DutyRosterRelease.ts_DataDutyRosterReleaseModel>(DutyRosterReleaseModelId);

        public int? CostCenterId { get => Get<int?>("CostCenterId"); set => Set("CostCenterId", value); }
        /// <summary>The cost center costs of the department's staff go to by default.</summary>
        public Jalbeno.DataClasses.Budget.ts_DataCostCenter DefaultCostCenter => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Budget.ts_DataCostCenter_C, Jalbeno.DataClasses.Budget.ts_DataCostCenter>(CostCenterId);

        /// <summary>The department's name in duty roster headers (its name when none is given).</summary>
        public string DutyRosterHeaderName => string.IsNullOrEmpty(Get<string>("DutyRosterHeaderName")) ? Name : Get<string>("DutyRosterHeaderName");
        public IList<ts_DataDepartmentCollective> DepartmentCollectives => IsNew ? new List<ts_DataDepartmentCollective>() : new ts_DataDepartmentCollective_C(Connection ?? ts_evt.aktConnection, this).ToList();
        /// <summary>The department's work areas in their order (<see cref="WorkAreas"/>).</summary>
        public IList<ts_DataWorkArea> Arbeitsbereiche => WorkAreas;
        public int? DutyRosterPrintLayoutId { get => Get<int?>("DutyRosterPrintLayoutId"); set => Set("DutyRosterPrintLayoutId", value); }
        /// <summary>The layout the department's rosters are printed with; null for the default layout.</summary>
        public ts_DataDutyRosterPrintLayout DutyRosterPrintLayout => DutyRosterPrintLayoutId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRosterPrintLayout_C, ts_DataDutyRosterPrintLayout>(DutyRosterPrintLayoutId);
        /// <summary>The work-area groups (role types) of the department's work areas, in work-area order, each once.</summary>
        public IList<Dispo.ts_DataRoleType> ABGroups
        {
            get
            {
                var areas = WorkAreas;
                var members = ts_evt.DataCache.GetMasterDataList<ts_DataWorkAreaGroupMember_C, ts_DataWorkAreaGroupMember>();
                return areas.SelectMany(a => members.Where(m => m.WorkAreaId == a.WorkAreaId).Select(m => m.RoleTypeId))
                    .Distinct()
                    .Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Dispo.ts_DataRoleType_C, Dispo.ts_DataRoleType>(id))
                    .Where(n => n != null).ToList();
            }
        }
    }
}
