using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A contract of a person (table Contracts).</summary>
    [ts_Table("ContractId", "Contracts", "Contract")]
    public class ts_DataContract : ts_DataBase
    {
        private List<ts_DataContractDepartment> m_departments;

        public int ContractId => Get<int>("ContractId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int ContractTypeId { get => Get<int>("ContractTypeId"); set => Set("ContractTypeId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value?.Date); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value?.Date); }
        public bool IsCanceled { get => Get<bool>("IsCanceled"); set => Set("IsCanceled", value); }
        public bool IsPrimaryContract { get => Get<bool>("IsPrimaryContract"); set => Set("IsPrimaryContract", value); }

        /// <summary>The contract's period; an open start or end is MinValue or MaxValue.</summary>
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        public ts_DataContractType ContractType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContractType_C, ts_DataContractType>(ContractTypeId);
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public Jalbeno.DataClasses.Dispo.ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Dispo.ts_DataCostUnit_C, Jalbeno.DataClasses.Dispo.ts_DataCostUnit>(CostUnitId);

        private IList<ts_DataContractEngagement> m_engagements;

        /// <summary>The contract's engagements (roles, productions), read on first use.</summary>
        public IList<ts_DataContractEngagement> ContractEngagements => m_engagements ??= IsNew ? new List<ts_DataContractEngagement>()
            : new ts_DataContractEngagement_C(Connection ?? ts_evt.aktConnection, new PersContractRolleFilter { ContractIds = new[] { ContractId } }).ToList();

        /// <summary>The contract's work-area assignments, read on first use.</summary>
        public IList<ts_DataContractDepartment> ContractDepartments => m_departments ??= IsNew ? new List<ts_DataContractDepartment>()
            : new ts_DataContractDepartment_C(Connection ?? ts_evt.aktConnection, new ContractDepartmentFilter { ContractId = ContractId }).ToList();

        /// <summary>The person's qualifications this contract is for.</summary>
        public IList<ts_DataContractQualification> PersonQualifications => IsNew ? new List<ts_DataContractQualification>() : new ts_DataContractQualification_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The assignment valid on the day (the main work area first), or null.</summary>
        public ts_DataContractDepartment GetContractDepartment(DateTime date) => GetContractDepartment(new Zeitraum(date.Date, date.Date));

        public ts_DataContractDepartment GetContractDepartment(Date date) => GetContractDepartment(date.ToDateTime());

        /// <summary>The assignment overlapping the period (the main work area first), or null.</summary>
        public ts_DataContractDepartment GetContractDepartment(Zeitraum period)
            => ContractDepartments.Where(n => n.Period.OverlapsWith(period)).OrderByDescending(n => n.IsMainWorkArea).ThenBy(n => n.SortKey).FirstOrDefault();

        /// <summary>The contract's entry for the Bühnenjahrbuch (German stage yearbook): its task number, sort and position text.</summary>
        public int? BJBAufgabeNr { get => Get<int?>("AufgabeNr"); set => Set("AufgabeNr", value); }
        public byte? BJBSort { get => Get<byte?>("Bjbsort"); set => Set("Bjbsort", value); }
        public string BJBGenPos { get => Get<string>("BjbgenPos"); set => Set("BjbgenPos", value); }
        public int? SalesTaxType { get => Get<int?>("SalesTaxType"); set => Set("SalesTaxType", value); }
        /// <summary>The contract's engagements (its roles).</summary>
        public IList<ts_DataContractEngagement> GetRoles() => ContractEngagements;

        public override string ToString() => $"{Person} {Period}";
    }
}
