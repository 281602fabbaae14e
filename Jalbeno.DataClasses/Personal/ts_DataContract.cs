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
        /// <summary>The contract's work areas (departments), the same list as ContractDepartments.</summary>
        public IList<ts_DataContractDepartment> ContracralviVia => ContractDepartments;
        public IList<ts_DataContractDepartment> ContractDepartments
        {
            get
            {
                m_departments ??= IsNew ? new List<ts_DataContractDepartment>()
                    : new ts_DataContractDepartment_C(Connection ?? ts_evt.aktConnection, new ContractDepartmentFilter { ContractId = ContractId }).ToList();
                // The assignments of this contract lead back to this very row (not to another copy of it).
                foreach (var department in m_departments)
                    department.OwnerContract ??= this;
                return m_departments;
            }
        }

        /// <summary>The person's qualifications this contract is for.</summary>
        public IList<ts_DataQualification_Person> PersonQualifications => IsNew ? new List<ts_DataQualification_Person>() : new ts_DataQualification_Person_C(Connection ?? ts_evt.aktConnection, this).ToList();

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
        /// <summary>The person's number in the Bühnenjahrbuch (legacy column).</summary>
        public int? BJBPersonNr => Get<int?>("BJBPersonNr");

        public int? SalesTaxType { get => Get<int?>("SalesTaxType"); set => Set("SalesTaxType", value); }
        /// <summary>The contract's engagements (its roles).</summary>
        public IList<ts_DataContractEngagement> GetRoles() => ContractEngagements;

        public override string ToString() => $"{Person} {Period}";

        private IList<ts_DataContractSalaryRules> m_salaryRules;
        /// <summary>The salary rules for the whole contract (those of no single engagement), read on first use.</summary>
        public IList<ts_DataContractSalaryRules> ContractSalaryRules => m_salaryRules ??= IsNew ? new List<ts_DataContractSalaryRules>()
            : new ts_DataContractSalaryRules_C(Connection ?? ts_evt.aktConnection, this).Where(n => n.ContractEngagementId == null).ToList();

        /// <summary>The currency the contract is paid in when not the house currency, and its rate to the house currency.</summary>
        public int? ForeignCurrencyId { get => Get<int?>("ForeignCurrencyId"); set => Set("ForeignCurrencyId", value); }
        public ts_DataCurrency ForeignCurrency => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCurrency_C, ts_DataCurrency>(ForeignCurrencyId);
        public double? CurrencyRate { get => Get<double?>("CurrencyRate"); set => Set("CurrencyRate", value); }

        /// <summary>The start of the contract; the base start date for a contract open at its start.</summary>
        public DateTime StartOrStartBaseDate => StartDate ?? ts_DateTime.BaseDatePeriod.Start;
        public DatePeriod DatePeriod => DatePeriod.GetDatePeriodFromDateTimePeriod(Period);

        public ts_DataContractDetails ContractDetail => IsNew ? null : new ts_DataContractDetails_C(Connection ?? ts_evt.aktConnection, ContractId).FirstOrDefault();

        public int? ContractApprovalStatusId { get => Get<int?>("ContractApprovalStatusId"); set => Set("ContractApprovalStatusId", value); }
        public ts_DataContractApprovalStatus ContractApprovalStatus => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContractApprovalStatus_C, ts_DataContractApprovalStatus>(ContractApprovalStatusId);
        public string ExternalContractNo { get => Get<string>("ExternalContractNumber"); set => Set("ExternalContractNumber", value); }
        /// <summary>How the contract's documents are written (legacy column Schreiben).</summary>
        public Jalbeno.DataClasses.Invoices.ts_DataContractDocumentCreationMode Schreiben
        {
            get => Get<Jalbeno.DataClasses.Invoices.ts_DataContractDocumentCreationMode>("Schreiben");
            set => Set("Schreiben", (short)value);
        }
        /// <summary>The contract type's name with the contract's period.</summary>
        public string ContractDescription => $"{ContractType?.Name} {Period.PrettyPrint("")}".Trim();
        public string PersonName => Person?.ToString("L") ?? string.Empty;
        public string PersonDisplayValue => Person?.FullName ?? string.Empty;

        public int? CostCenterId { get => Get<int?>("CostCenterId"); set => Set("CostCenterId", value); }
        public Jalbeno.DataClasses.Budget.ts_DataCostCenter CostCenter => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Budget.ts_DataCostCenter_C, Jalbeno.DataClasses.Budget.ts_DataCostCenter>(CostCenterId);
        public int? BudgetItemId { get => Get<int?>("BudgetItemId"); set => Set("BudgetItemId", value); }
        public Jalbeno.DataClasses.Budget.ts_DataBudgetItem BudgetItem => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Budget.ts_DataBudgetItem_C, Jalbeno.DataClasses.Budget.ts_DataBudgetItem>(BudgetItemId);

        /// <summary>The cost center costs of the contract go to on the day: the contract's own, else that of the department of its work area then.</summary>
        public Jalbeno.DataClasses.Budget.ts_DataCostCenter GetEffectiveCostCenter(Date date)
            => CostCenter ?? GetContractDepartment(date)?.WorkArea?.Department?.DefaultCostCenter;

        private IList<Jalbeno.DataClasses.Dispo.ts_DataContractBonus> m_bonus;
        public IList<Jalbeno.DataClasses.Dispo.ts_DataContractBonus> ContractBonus => m_bonus ??= IsNew ? new List<Jalbeno.DataClasses.Dispo.ts_DataContractBonus>() : new Jalbeno.DataClasses.Dispo.ts_DataContractBonus_C(Connection ?? ts_evt.aktConnection, this).ToList();

        private IList<Jalbeno.DataClasses.Perso.ts_DataTimeAccountMonthValue> m_monthValues;
        /// <summary>The values booked on the contract's time accounts by month, read on first use.</summary>
        public IList<Jalbeno.DataClasses.Perso.ts_DataTimeAccountMonthValue> TimeAccountMonths => m_monthValues ??= IsNew ? new List<Jalbeno.DataClasses.Perso.ts_DataTimeAccountMonthValue>()
            : new Jalbeno.DataClasses.Perso.ts_DataTimeAccountMonthValue_C(Connection ?? ts_evt.aktConnection, this).ToList();

        private IList<Jalbeno.DataClasses.Perso.ts_DataTimeAccountUsage> m_timeAccountUsage;
        /// <summary>How the contract's time accounts are put out, read on first use.</summary>
        public IList<Jalbeno.DataClasses.Perso.ts_DataTimeAccountUsage> TimeAccountUsage => m_timeAccountUsage ??= IsNew ? new List<Jalbeno.DataClasses.Perso.ts_DataTimeAccountUsage>()
            : new Jalbeno.DataClasses.Perso.ts_DataTimeAccountUsage_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The travels of the contract.</summary>
        public IList<ts_DataTravel> Travels => IsNew ? new List<ts_DataTravel>() : new ts_DataTravel_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public IList<ts_DataContractConfirmation> ContractConfirmations => IsNew ? new List<ts_DataContractConfirmation>() : new ts_DataContractConfirmation_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public IList<ts_DataContractField> ContractFields => IsNew ? new List<ts_DataContractField>() : new ts_DataContractField_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The engagements for a production (of their own or through their role).</summary>
        public IList<ts_DataContractEngagement> GetProductionAssignments() => ContractEngagements.Where(n => n.GetProduction() != null).ToList();

        /// <summary>The productions the contract is engaged for in the period.</summary>
        public IList<Jalbeno.DataClasses.Dispo.ts_DataProduction> GetAssignedProductions(Zeitraum period)
            => GetProductionAssignments().Where(n => n.Period.OverlapsWith(period)).Select(n => n.GetProduction()).Distinct().ToList();
        public IList<Jalbeno.DataClasses.Dispo.ts_DataProduction> GetAssignedProductions() => GetProductionAssignments().Select(n => n.GetProduction()).Distinct().ToList();

        /// <summary>Whether the contract engages for the role on the day: for the role itself or for its whole production.</summary>
        public bool IsRoleMatching(Jalbeno.DataClasses.Dispo.ts_DataRole role, DateTime date)
            => role != null && ContractEngagements.Any(n => n.Period.ContainsDate(date, false)
                && (n.RoleId == role.RoleId || (n.RoleId == null && n.ProductionId == role.ProductionId)));

        /// <summary>The contract's salary rule in force on the day (with a salary level only, when asked); null when there is none.</summary>
        public ts_DataContractSalaryRules GetPeriodFeeSalary(DateTime date, bool withSalaryLevelOnly)
            => ContractSalaryRules.Where(n => n.EffectivPeriod.ContainsDate(date, false) && (!withSalaryLevelOnly || n.SalaryLevelId.HasValue))
                .OrderBy(n => n.StartDate ?? DateTime.MinValue).FirstOrDefault();

        /// <summary>The rates of the salary levels of the contract's rules valid in the period.</summary>
        public IEnumerable<ts_DataSalaryLevelData> GetSalaryFeesValidFor(Zeitraum period)
            => ContractSalaryRules.Where(n => n.SalaryLevel != null && n.EffectivPeriod.OverlapsWith(period))
                .SelectMany(n => n.SalaryLevel.SalaryLevelData.Where(d => d.ValidPeriod.OverlapsWith(n.EffectivPeriod) && d.ValidPeriod.OverlapsWith(period)))
                .Distinct().OrderBy(n => n.ValidFrom ?? DateTime.MinValue);

        /// <summary>The working percentage of the contract on the day (its contract type's; 100 without one).</summary>
        /// <summary>The contract's salary paid per the unit (hour, day, ...) on the date: the sum of its salary rules of that unit in force then; 0 without one.</summary>
        public double GetRate(ts_DataContractEngagement.eVAbrechnung unit, DateTime date)
            => ContractSalaryRules.Where(n => n.HasSalary && n.SalaryPro == unit && n.EffectivPeriod.ContainsDate(date, false)).Sum(n => n.SalaryValue ?? 0);
        private IList<Jalbeno.DataClasses.Perso.ts_DataContractWorkingTimeModel> m_workingCycles;
        /// <summary>The working cycles (working time models) the contract follows, over their periods.</summary>
        public IList<Jalbeno.DataClasses.Perso.ts_DataContractWorkingTimeModel> ContractWorkingTimeModels => m_workingCycles ??= IsNew ? new List<Jalbeno.DataClasses.Perso.ts_DataContractWorkingTimeModel>()
            : new Jalbeno.DataClasses.Perso.ts_DataContractWorkingTimeModel_C(Connection ?? ts_evt.aktConnection, this).ToList();
        /// <summary>The working cycle the contract follows on the date; null when none is assigned then.</summary>
        public Jalbeno.DataClasses.Perso.ts_DataContractWorkingTimeModel GetContractPersoWorkingCycle(DateTime date)
            => (m_workingCycles ??= IsNew ? new List<Jalbeno.DataClasses.Perso.ts_DataContractWorkingTimeModel>()
                : new Jalbeno.DataClasses.Perso.ts_DataContractWorkingTimeModel_C(Connection ?? ts_evt.aktConnection, this).ToList())
                .Where(n => n.Period.ContainsDate(date)).OrderByDescending(n => n.StartDate ?? DateTime.MinValue).FirstOrDefault();
        public double GetWorkingPercentByDate(DateTime date) => ContractType?.WorkPercent ?? 100;

        private IList<Jalbeno.DataClasses.Perso.ts_DataContractPartTimePeriods> m_partTimePeriods;
        /// <summary>The periods the contract is worked part time.</summary>
        public IList<Jalbeno.DataClasses.Perso.ts_DataContractPartTimePeriods> ContractPartTimePeriods => m_partTimePeriods ??= IsNew ? new List<Jalbeno.DataClasses.Perso.ts_DataContractPartTimePeriods>()
            : new Jalbeno.DataClasses.Perso.ts_DataContractPartTimePeriods_C(Connection ?? ts_evt.aktConnection, this).ToList();
        /// <summary>The part-time period of the date; null when the contract is worked full time then.</summary>
        public Jalbeno.DataClasses.Perso.ts_DataContractPartTimePeriods GetPartTimePeriod(DateTime date) => ContractPartTimePeriods.FirstOrDefault(n => n.Period.ContainsDate(date));
        /// <summary>The part-time periods (the report formulas' name for <see cref="ContractPartTimePeriods"/>).</summary>
        public IList<Jalbeno.DataClasses.Perso.ts_DataContractPartTimePeriods> ContractWorkingTimePeriods => ContractPartTimePeriods;
        /// <summary>Whether the contract is worked part time in the period: a part-time period touches it, or its type's work percent is below 100.</summary>
        public bool IsPartTime(Zeitraum period) => ContractPartTimePeriods.Any(n => n.Period.OverlapsWith(period)) || (ContractType?.WorkPercent ?? 100) < 100;
        /// <summary>The work percent of the contract averaged over the days of the period (a part-time period's percent, else its type's).</summary>
        public double AverageWorkingPercentByPeriod(DatePeriod period)
        {
            var days = period.ToDate_DateTimePeriod().Days.ToList();
            return days.Count == 0 ? 0 : days.Average(d => GetPartTimePeriod(d)?.WorkPercent ?? ContractType?.WorkPercent ?? 100);
        }
        /// <summary>The full-time regular minutes at the date: of the day and of the week (the contract type's, unscaled).</summary>
        public (int dayMinutes, int weekMinutes) FullTimeRegularWorkingMinutes(DateTime date)
        {
            var period = ContractType?.GetPeriod(date);
            return (period?.GetMinutes(date.DayOfWeek) ?? 0, period?.WeekMinutes ?? 0);
        }
        /// <summary>The services a month the contract owes at the date: those of its part-time period then, else of its contract type's period.</summary>
        public double GetDebitServicesCountPerMonthByDate(Date date)
            => GetPartTimePeriod(date.ToDateTime()) is { } partTime ? partTime.DebitServicesCountPerMonth : ContractType?.GetPeriod(date.ToDateTime())?.DebitServicesCountPerMonth ?? 0;
        /// <summary>Whether absences count only by the requests approved for them; the tree gives no column for it, so they never do.</summary>
        public bool CountAbsenceByRequest => false;

        /// <summary>The part-time period of the date; with <paramref name="orLast"/> the last one before it when none covers it.</summary>
        public Jalbeno.DataClasses.Perso.ts_DataContractPartTimePeriods GetPartTimePeriod(Date date, bool orLast)
            => GetPartTimePeriod(date.ToDateTime()) ?? (orLast ? ContractPartTimePeriods.Where(n => n.Period.End < date.ToDateTime()).OrderByDescending(n => n.Period.End).FirstOrDefault() : null);

        /// <summary>
        /// The regular working minutes of the day: those of the weekday in the part-time period of the date, else in the
        /// contract type's period; with <paramref name="byWorkPercent"/> the latter are scaled by the type's work percent.
        /// </summary>
        public int WorkingMinutesByDate(DateTime date, bool byWorkPercent)
        {
            var partTime = GetPartTimePeriod(date);
            if (partTime != null)
                return partTime.GetWorkingMinutes(date.DayOfWeek);
            var minutes = ContractType?.GetPeriod(date)?.GetMinutes(date.DayOfWeek) ?? 0;
            return byWorkPercent && ContractType != null && ContractType.WorkPercent > 0 ? (int)Math.Round(minutes * ContractType.WorkPercent / 100.0) : minutes;
        }

        /// <summary>The number of weekdays with regular working minutes in the week of the date.</summary>
        public int GetNumberOfWorkdays(Date date)
            => GetPartTimePeriod(date.ToDateTime()) is { } partTime ? Enum.GetValues<DayOfWeek>().Count(d => partTime.GetWorkingMinutes(d) > 0) : ContractType?.GetNumberOfWorkdays(date.ToDateTime()) ?? 0;
        /// <summary>The free days per week of the contract's parameter set.</summary>
        public double GetFreeDaysPerWeek(Date date) => ContractType?.PersoParameter?.FreeDaysPerWeek ?? 0;
        /// <summary>Whether the date is a day without regular working minutes.</summary>
        public bool IsFreeDay(DateTime date) => WorkingMinutesByDate(date, false) == 0;
        /// <summary>
        /// Whether the regular working time of the day is assigned from the week's worked time rather than from the
        /// weekday minutes; the tree gives no column for it, so it never is.
        /// </summary>
        public bool DynamicAssignRegularWorkingTime(Date date) => false;
        // Rights on one's own duty roster: the own data (PersonRoster) and the own regular data (ts_Tf_DutyRoster) of the
        // contract's owner group; the tree gives no areas for them, these are chosen here. Only for the user's own contract.
        private GroupRight OwnRight(ts_DataUser user, ts_DataPermission.ts_PermissionArea area)
        {
            user ??= ts_evt.Security?.User;
            return user == null || user.PersonId != PersonId ? GroupRight.NoRight : user.RightInGroup(OwnerGroup, area);
        }
        public bool CanCurrentUserReadOwnData(ts_DataUser user) => OwnRight(user, ts_DataPermission.ts_PermissionArea.PersonRoster) >= GroupRight.ReadOnly;
        public bool CanCurrentUserWriteOwnData(ts_DataUser user) => OwnRight(user, ts_DataPermission.ts_PermissionArea.PersonRoster) >= GroupRight.Write;
        public bool CanCurrentUserReadOwnRegularData(ts_DataUser user) => OwnRight(user, ts_DataPermission.ts_PermissionArea.ts_Tf_DutyRoster) >= GroupRight.ReadOnly;
        public bool CanCurrentUserWriteOwnRegularData(ts_DataUser user) => OwnRight(user, ts_DataPermission.ts_PermissionArea.ts_Tf_DutyRoster) >= GroupRight.Write;

        /// <summary>The statutory breaks of the contract's parameter set.</summary>
        public Jalbeno.DataClasses.Perso.BreakRules BrakeRulesByDate(Date date) => ContractType?.PersoParameter?.BreakRules ?? new Jalbeno.DataClasses.Perso.BreakRules();

        /// <summary>The working time of the contract as text: percentage and weekly target hours of its contract type.</summary>
        public string GetWorkingTimeInformations()
        {
            var type = ContractType;
            if (type == null) return string.Empty;
            var text = $"{type.WorkPercent:0.##} %";
            return type.WoSollAz > 0 ? $"{text}, {type.WoSollAz:0.##} h" : text;
        }

        internal void SetContractEngagements(IList<ts_DataContractEngagement> engagements) => m_engagements = engagements;
        internal void SetContractSalaryRules(IList<ts_DataContractSalaryRules> rules) => m_salaryRules = rules;
        internal void SetContractDepartments(List<ts_DataContractDepartment> departments) => m_departments = departments;

        public Jalbeno.DataClasses.Budget.ts_DataCostCenter GetEffectiveCostCenter(DateTime date) => GetEffectiveCostCenter(Date.FromDateTime(date));

        /// <summary>The end of the contract; the base end date for a contract open at its end.</summary>
        public DateTime EndOrEndBaseDate => EndDate ?? ts_DateTime.BaseDatePeriod.End;
        public double WorkingPercentByDate(DateTime date) => GetWorkingPercentByDate(date);

        /// <summary>The contract's cost unit when it is bookable in the period; null otherwise.</summary>
        /// <summary>The cost units the contract's costs are booked on: its own and those of its engagements.</summary>
        public IList<Jalbeno.DataClasses.Dispo.ts_DataCostUnit> GetEffectivCostUnit()
            => new[] { CostUnit }.Concat(ContractEngagements.Select(n => n.CostUnit)).Where(n => n != null).Distinct().ToList();
        /// <summary>The regular working minutes (by the work percent) of the days of the period on which the contract runs.</summary>
        public int GetWorkingMinutesForPeriod(Zeitraum period)
            => GetWorkingMinutesForPeriod(period, true);
        /// <summary>The regular working minutes of the days of the period on which the contract runs, scaled by the work percent when asked.</summary>
        public int GetWorkingMinutesForPeriod(Zeitraum period, bool byWorkPercent)
            => Period.GetOverlappingPeriod(period) is Zeitraum overlap ? overlap.Days.Sum(d => WorkingMinutesByDate(d, byWorkPercent)) : 0;
        public Jalbeno.DataClasses.Dispo.ts_DataCostUnit GetEffectivCostUnit(Zeitraum period)
            => CostUnit != null && CostUnit.BookablePeriod.OverlapsWith(period) ? CostUnit : null;
    }
}
