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

        public override string ToString() => Name;

        public int? CostCenterId { get => Get<int?>("CostCenterId"); set => Set("CostCenterId", value); }
        /// <summary>The cost center costs of the department's staff go to by default.</summary>
        public Jalbeno.DataClasses.Budget.ts_DataCostCenter DefaultCostCenter => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Budget.ts_DataCostCenter_C, Jalbeno.DataClasses.Budget.ts_DataCostCenter>(CostCenterId);

        /// <summary>The department's name in duty roster headers (its name when none is given).</summary>
        public string DutyRosterHeaderName => string.IsNullOrEmpty(Get<string>("DutyRosterHeaderName")) ? Name : Get<string>("DutyRosterHeaderName");
        public IList<ts_DataDepartmentCollective> DepartmentCollectives => IsNew ? new List<ts_DataDepartmentCollective>() : new ts_DataDepartmentCollective_C(Connection ?? ts_evt.aktConnection, this).ToList();
    }
}
