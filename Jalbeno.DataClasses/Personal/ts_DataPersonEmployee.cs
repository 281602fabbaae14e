using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The employee data of a person: personnel administration number, default cost center, date of entry (table PersonEmployees, one row per person).</summary>
    [ts_Table("PersonId", "PersonEmployees", "PersonEmployee")]
    public class ts_DataPersonEmployee : ts_DataBase
    {
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public string ManagementDomainNo { get => Get<string>("ManagementDomainNo"); set => Set("ManagementDomainNo", value); }
        public int? CostCenterId { get => Get<int?>("CostCenterId"); set => Set("CostCenterId", value); }
        public DateTime? DateOfEntry { get => Get<DateTime?>("DateOfEntry"); set => Set("DateOfEntry", value?.Date); }

        public Jalbeno.DataClasses.Budget.ts_DataCostCenter DefaultCostCenter => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Budget.ts_DataCostCenter_C, Jalbeno.DataClasses.Budget.ts_DataCostCenter>(CostCenterId);
    }
}
