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

        /// <summary>The current user's right on the department's data, from the department rights of its owner group.</summary>
        public SQLRight PermissionDataEntry
        {
            get
            {
                var user = ts_evt.Security?.User;
                if (user == null) return SQLRight.None;
                if (user.IsDbo) return SQLRight.Write;
                var group = user.GetUserGroup(OwnerGroupId, ts_DataPermission.ts_PermissionArea.Department);
                return group == null ? SQLRight.None : group.HasWritePermission >= GroupRight.Write ? SQLRight.Write : SQLRight.Read;
            }
        }

        /// <summary>
        /// Whether the department is locked for the current user: it may not write the department's data (see
        /// <see cref="PermissionDataEntry"/>). No column backs it; settings changed in a locked department stay unsaved.
        /// </summary>
        public bool IsLocked => PermissionDataEntry != SQLRight.Write;

        /// <summary>The department's day note categories, in their order.</summary>
        public IList<ts_DataDayNoteCategory> DayNoteDispositionCategories()
            => ts_evt.DataCache.GetMasterDataList<ts_DataDayNoteCategory_C, ts_DataDayNoteCategory>().Where(n => n.DepartmentId == DepartmentId).OrderBy(n => n.Sort).ToList();

        /// <summary>The department's day note categories that are printed with the duty roster, in their order.</summary>
        public IList<ts_DataDayNoteCategory> DayNotePrintCategories() => DayNoteDispositionCategories().Where(n => n.IssueOnRosterPrint).ToList();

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

        private DutyRosterHeaderSettings m_dutyRosterHeaderSettings;
        /// <summary>The activity schedule settings of the department's roster (global setting Department/DutyRosterHeaderSettings of the department's id).</summary>
        public DutyRosterHeaderSettings DutyRosterHeaderSettings
        {
            get => m_dutyRosterHeaderSettings ??= ts_DataSetting_C.GetGlobalSetting<DutyRosterHeaderSettings>("Department", nameof(DutyRosterHeaderSettings), DepartmentId.ToString(), null) ?? new DutyRosterHeaderSettings();
            set { m_dutyRosterHeaderSettings = value; ts_DataSetting_C.SetGlobalSetting("Department", nameof(DutyRosterHeaderSettings), DepartmentId.ToString(), value); }
        }

        /// <summary>The format of the activity cells in the department's printed roster header (global setting Department/HeaderCellFormat of the department's id; empty: the default).</summary>
        public string HeaderCellFormat
        {
            get => ts_DataSetting_C.GetGlobalSetting<string>("Department", nameof(HeaderCellFormat), DepartmentId.ToString(), null);
            set => ts_DataSetting_C.SetGlobalSetting("Department", nameof(HeaderCellFormat), DepartmentId.ToString(), value);
        }

        private DepartmentWorkingTimeSettings m_departmentWorkingTimeSettings;
        /// <summary>The working times of the department (global setting Department/DepartmentWorkingTimeSettings of the department's id).</summary>
        public DepartmentWorkingTimeSettings DepartmentWorkingTimeSettings
        {
            get => m_departmentWorkingTimeSettings ??= ts_DataSetting_C.GetGlobalSetting<DepartmentWorkingTimeSettings>("Department", nameof(DepartmentWorkingTimeSettings), DepartmentId.ToString(), null) ?? new DepartmentWorkingTimeSettings();
            set { m_departmentWorkingTimeSettings = value; ts_DataSetting_C.SetGlobalSetting("Department", nameof(DepartmentWorkingTimeSettings), DepartmentId.ToString(), value); }
        }

        private DutyRosterLayoutSettings m_dutyRosterLayoutSettings;
        /// <summary>The screen layout of the department's roster (global setting Department/DutyRosterLayoutSettings of the department's id).</summary>
        public DutyRosterLayoutSettings DutyRosterLayoutSettings
        {
            get => m_dutyRosterLayoutSettings ??= ts_DataSetting_C.GetGlobalSetting<DutyRosterLayoutSettings>("Department", nameof(DutyRosterLayoutSettings), DepartmentId.ToString(), null) ?? new DutyRosterLayoutSettings();
            set { m_dutyRosterLayoutSettings = value; ts_DataSetting_C.SetGlobalSetting("Department", nameof(DutyRosterLayoutSettings), DepartmentId.ToString(), value); }
        }

        /// <summary>Whether each shift of a day has its own note (a layout setting of the department's roster).</summary>
        public bool SeparateShiftNotes => DutyRosterLayoutSettings.SeparateShiftNotes;

        /// <summary>The bonuses offered in the department's roster, in their order.</summary>
        public IList<ts_DataBonusInDepartment> Bonuses => IsNew ? new List<ts_DataBonusInDepartment>()
            : new ts_DataBonusInDepartment_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.Sort).ToList();
        /// <summary>Whether tasks are planned on the roster's days by themselves when shift times change (a layout setting).</summary>
        public bool AutoScheduleTasks => DutyRosterLayoutSettings.AutoScheduleTasks;
        /// <summary>The day note categories of the department, in their order.</summary>
        public IList<ts_DataDayNoteCategory> DayNoteCategorys => ts_evt.DataCache.GetMasterDataList<ts_DataDayNoteCategory_C, ts_DataDayNoteCategory>()
            .Where(n => n.DepartmentId == DepartmentId).OrderBy(n => n.Sort).ToList();
        /// <summary>Whether a task lasts as long as the roster's shift it is planned in (a layout setting).</summary>
        public bool TaskDurationByDutyRosterPeriod => DutyRosterLayoutSettings.TaskDurationByDutyRosterPeriod;
        /// <summary>What the roster's tooltips and prints show besides the shifts (a layout setting).</summary>
        public Security.DienstplanArtenPermission PrintPermission => DutyRosterLayoutSettings.PrintPermission;

        /// <summary>The day of the last month-end closing; null when no month is closed.</summary>
        public System.DateTime? MonatsabschlussDatum => MAYearMonth.IsEmpty ? null : MonthClosedUntil;
        /// <summary>The contracts that work in one of the department's work areas at some time.</summary>
        public IList<Personal.ts_DataContract> Contracts => IsNew ? new List<Personal.ts_DataContract>()
            : new Personal.ts_DataContract_C(Connection ?? ts_evt.aktConnection, new Personal.ContractFilter { Department = this }).ToList();

        /// <summary>The mailing list the department uses for the purpose; null when it has none.</summary>
        public Kontakt.ts_DataMailingList GetMailingList(ts_DataDepartmentMailingList.MailingListUsage usage)
            => IsNew ? null : new ts_DataDepartmentMailingList_C(Connection ?? ts_evt.aktConnection, this).FirstOrDefault(n => n.Usage == usage)?.MailingList;

        /// <summary>The department's year-close periods (table YearClosePeriods), in start order.</summary>
        public IList<ts_DataYearClosePeriod> Periods => IsNew ? new List<ts_DataYearClosePeriod>()
            : new ts_DataYearClosePeriod_C(Connection ?? ts_evt.aktConnection).Where(n => n.DepartmentId == DepartmentId).OrderBy(n => n.StartYearMonth).ToList();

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
        public HashSet<Dispo.ts_DataRoleType> ABGroups
        {
            get
            {
                var areas = WorkAreas;
                var members = ts_evt.DataCache.GetMasterDataList<ts_DataWorkAreaGroupMember_C, ts_DataWorkAreaGroupMember>();
                return areas.SelectMany(a => members.Where(m => m.WorkAreaId == a.WorkAreaId).Select(m => m.RoleTypeId))
                    .Distinct()
                    .Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Dispo.ts_DataRoleType_C, Dispo.ts_DataRoleType>(id))
                    .Where(n => n != null).ToHashSet();
            }
        }
    }
}
