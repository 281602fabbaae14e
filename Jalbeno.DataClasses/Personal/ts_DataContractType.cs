using System.Linq;
using Jalbeno.DataClasses.Global;
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A contract type (table ContractTypes).</summary>
    [ts_Table("ContractTypeId", "ContractTypes", "ContractType")]
    public class ts_DataContractType : ts_DataBase
    {
        public int ContractTypeId => Get<int>("ContractTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        public int? PersContractValidationTypeId { get => Get<int?>("PersContractValidationTypeId"); set => Set("PersContractValidationTypeId", value); }
        /// <summary>The approval workflow of the type's contracts (null when they need none).</summary>
        public ts_DataPersContractValidationType PersContractValidationType
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPersContractValidationType_C, ts_DataPersContractValidationType>(PersContractValidationTypeId);

        public override string ToString() => Name;

        /// <summary>The category of a contract type: employment, fee (guest) contract, production, temporary, speaker, ...; All only as a filter value.</summary>
        public enum ts_ContractTypesCategory
        {
            All = -1,
            all = All,
            Employee = 0,
            FeeContract = 1,
            Production = 2,
            Temporary = 3,
            Redner = 4,
            Ton = 5,
            OwnerGroup = 6,
        }

        /// <summary>Older names of the categories.</summary>
        public static class ContractTypeCategoryType
        {
            public const ts_ContractTypesCategory Anstellung = ts_ContractTypesCategory.Employee;
        }

        public static class eContractTypesCategory
        {
            public const ts_ContractTypesCategory Contracts = ts_ContractTypesCategory.FeeContract;
        }

        public ts_ContractTypesCategory ContractTypesCategory { get => (ts_ContractTypesCategory)(Get<short?>("ContractTypesCategory") ?? 0); set => Set("ContractTypesCategory", (short)value); }
        public ts_Module Module { get => Get<ts_Module>("Module"); set => Set("Module", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string InfoCode { get => Get<string>("InfoCode"); set => Set("InfoCode", value); }
        /// <summary>The dues (percent) added to fees.</summary>
        public double Dues { get => Get<double?>("Dues") ?? 0; set => Set("Dues", (float)value); }
        public double WorkPercent { get => Get<double>("WorkPercent"); set => Set("WorkPercent", (float)value); }
        public int PersoParameterId { get => Get<int>("PersoParameterId"); set => Set("PersoParameterId", value); }
        public int? EntitlementRuleModelId { get => Get<int?>("EntitlementRuleModelId"); set => Set("EntitlementRuleModelId", value); }
        /// <summary>The holiday entitlement model of the contract type; null when none is set.</summary>
        public Jalbeno.DataClasses.Perso.ts_DataEntitlementModel EntitlementRuleModels => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Perso.ts_DataEntitlementModel_C, Jalbeno.DataClasses.Perso.ts_DataEntitlementModel>(EntitlementRuleModelId);
        public int? JubileeModellId { get => Get<int?>("JubileeModellId"); set => Set("JubileeModellId", value); }
        /// <summary>The jubilee entitlement model of the contract type; null when none is set.</summary>
        public Jalbeno.DataClasses.Perso.ts_DataEntitlementModel JubileeModell => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Perso.ts_DataEntitlementModel_C, Jalbeno.DataClasses.Perso.ts_DataEntitlementModel>(JubileeModellId);
        /// <summary>Overtime minutes per week that are not paid (worked before overtime counts).</summary>
        public int UnpaidOvertimeMinutes { get => Get<int>("UnpaidOvertimeMinutes"); set => Set("UnpaidOvertimeMinutes", value); }
        public Jalbeno.DataClasses.Perso.ts_DataPersoParameter PersoParameter => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Perso.ts_DataPersoParameter_C, Jalbeno.DataClasses.Perso.ts_DataPersoParameter>(PersoParameterId);

        private System.Collections.Generic.List<ts_DataContractTypePeriod> m_periods;
        /// <summary>The working time periods of the type.</summary>
        public System.Collections.Generic.IList<ts_DataContractTypePeriod> Periods => m_periods ??= IsNew ? new System.Collections.Generic.List<ts_DataContractTypePeriod>()
            : new ts_DataContractTypePeriod_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The working time period valid on the day; null when there is none.</summary>
        public ts_DataContractTypePeriod GetPeriod(System.DateTime date) => Periods.FirstOrDefault(n => n.Period.ContainsDate(date));

        /// <summary>The number of weekdays with target working time in the period valid on the day.</summary>
        /// <summary>The working time period in force today; null when none is.</summary>
        public ts_DataContractTypePeriod CurrentPeriod => GetPeriod(System.DateTime.Today);

        public int GetNumberOfWorkdays(System.DateTime date) => GetPeriod(date)?.NumberOfWorkdays ?? 0;
        /// <summary>The working days per week of the current period (0 when none is set).</summary>
        public int WorkingDaysCount => GetNumberOfWorkdays(System.DateTime.Today);
        /// <summary>The weekly target hours today.</summary>
        public double WoSollAz => (GetPeriod(System.DateTime.Today)?.WeekMinutes ?? 0) / 60.0;
        public double DebitServicesCountPerWeek => GetPeriod(System.DateTime.Today)?.DebitServicesCount ?? 0;
        public double DebitServicesCountPerMonth => GetPeriod(System.DateTime.Today)?.DebitServicesCountPerMonth ?? 0;
        public double DebitServicesCountPerSeason => GetPeriod(System.DateTime.Today)?.DebitServicesCountPerSeason ?? 0;

        public int RapportId { get => Get<int>("RapportId"); set => Set("RapportId", value); }
        public Jalbeno.DataClasses.Perso.ts_DataRapport Rapport => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Perso.ts_DataRapport_C, Jalbeno.DataClasses.Perso.ts_DataRapport>(RapportId);
        /// <summary>The contract fields offered for contracts of the type.</summary>
        public System.Collections.Generic.IList<ts_DataContractTypeFieldType> ContractFieldTypes => IsNew ? new System.Collections.Generic.List<ts_DataContractTypeFieldType>()
            : new ts_DataContractTypeFieldType_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The formula a contract's budget value is computed by (empty: from its fees).</summary>
        public string BudgetValueFormula { get => Get<string>("BudgetValueFormula"); set => Set("BudgetValueFormula", value); }
        /// <summary>The weekly regular working minutes of the type's current period; 0 without one.</summary>
        public int RegularWorkingTimeMinutes => GetPeriod(System.DateTime.Today)?.WeekMinutes ?? 0;
    }
}
