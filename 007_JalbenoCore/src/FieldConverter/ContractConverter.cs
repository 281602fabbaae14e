/*
 * Turns contracts, each wrapped in a ContractConverterModel, into named text, number, date and
 * list fields, and hands prefixed names such as "person." or "season." to converters built for
 * related records. All the lookup tables are static and are built once by the static constructor,
 * so every instance shares the same field set and sub-converter factories. The instance side adds
 * the prefix, the image lookup through the contract's person, and a set of child converters that
 * read CurrentItem when they are invoked. Most factories follow one convention: missing contract
 * data gives a converter of the matching type built over null, while a contract with nothing to
 * show gives EmptyConverter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Payment = Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFields.Contract;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Exceptions;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
  /// <summary>
  /// Works over one or more ContractConverterModel items through ConverterBase; the instance state
  /// is only what the base keeps, and the static tables below are shared by every instance.
  /// </summary>
  public class ContractConverter : ConverterBase<ContractConverterModel>
  {
    /// <summary>
    /// Keys are dotted prefixes compared with OrdinalIgnoreCase, so "Person." and "person." reach
    /// the same factory. Several keys share one factory, for example "feePeriods." and
    /// "periodFees.".
    /// </summary>
    static Dictionary<string, Func<ContractConverterModel, IConverter>> SubConverterDictionary = null;
    /// <summary>
    /// Field name to field definition, built from the list in CreateMainFunctions and exposed
    /// through Fields. Names must stay unique ignoring case.
    /// </summary>
    static Dictionary<string, IConverterField> m_fieldsLookup = null;

    /// <summary>
    /// Factories exposed through DirectSubConverter; it holds only GetPersonConverter.
    /// </summary>
    static List<Func<ContractConverterModel, IConverter>> m_directSubConverterLookup = null;

    /// <summary>
    /// Runs once before the first use of the type. The two builders fill separate static fields and
    /// do not read each other's results, so their order has no effect. An exception in either one
    /// fails the type initializer for every later use of ContractConverter.
    /// </summary>
    static ContractConverter()
    {
      CreateMainFunctions();
      CreateSubConverterFunctions();
    }

    /// <summary>
    /// Fills the direct sub-converter list and the prefix table. Each factory takes a model that
    /// may be null and returns an IConverter.
    /// </summary>
    private static void CreateSubConverterFunctions()
    {
      m_directSubConverterLookup = new List<Func<ContractConverterModel, IConverter>>()
      {
        GetPersonConverter,
      };

      // A prefix that appears twice in this initializer, ignoring case, makes the Add call throw
      // while the type initializes.
      SubConverterDictionary = new Dictionary<string, Func<ContractConverterModel, IConverter>>(StringComparer.OrdinalIgnoreCase)
      {
        {"person.", GetPersonConverter},
        {"actor.", GetPersonConverter},
        {"agency.", GetAgencyConverter},
        {"agencyAgent.", GetAgencyAgentConverter},
        {"contractType.", GetContractTypeConverter},
        {"costCenter.", GetCostCenterConverter},
        {"hireGroupFee.", GeSalaryLevelConverter},
        {"feePeriods.", GetPeriodFeesConverter},
        {"periodFees.", GetPeriodFeesConverter},
        {"role.", GetRoleConverter},
        {"roles.", GetRoleConverter},
        {"productionFees.", GetProductionFeesConverter},
        {"engagement.", GetEngagement},
        {"period.", GetPeriodConverter},
        {"perso.", GetPersoContractConverter},
        {"contractBonus.", GetBonusConverter},
        {"costUnit.", GetCostUnitConverter},
        {"budgetItem.", GetBudgetItemConverter},
        {"currency.", GetCurrencyConverter},
        {"department.", GetDepartmentConverter},
        {"workArea.", GetWorkAreaConverter},
        {"season.", GetSeasonConverter},
      };
    }

    /// <summary>
    /// Both branches build a ContractTypeConverter. The cast on the null branch only picks the
    /// constructor overload.
    /// </summary>
    [NotNull]
    private static IConverter GetContractTypeConverter([CanBeNull] ContractConverterModel contract)
    {
      // A missing model, missing Data or missing ContractType all give a ContractTypeConverter
      // over null.
      return contract?.Data?.ContractType != null ? new ContractTypeConverter(((ts_DataContractType)contract.Data.ContractType)) : new ContractTypeConverter((ts_DataContractType)null);
    }

    /// <summary>
    /// Uses the contract department that GetContractDepartment returns for Date.Today, so the
    /// result depends on the day the converter runs.
    /// </summary>
    [NotNull]
    private static IConverter GetPersoContractConverter([CanBeNull] ContractConverterModel contract)
    {
      // Without contract data a typed converter over null is returned. With data but no usable
      // department, an EmptyConverter is returned instead.
      if (contract?.Data == null)
        return new ContractPersoConverter((ts_DataContractDepartment)null);
      var contractDepartment = contract.Data.GetContractDepartment(Date.Today);

      // A department that is still new (IsNew) is treated like no department at all.
      if (contractDepartment == null || contractDepartment.IsNew)
        return new EmptyConverter();

      return new ContractPersoConverter(contractDepartment);
    }

    /// <summary>
    /// Without contract data this converts a Zeitraum built with its parameterless constructor
    /// instead of the contract's Period.
    /// </summary>
    [NotNull]
    private static IConverter GetPeriodConverter([CanBeNull] ContractConverterModel contract)
    {
      return contract?.Data == null
          ? new PeriodConverter(new Zeitraum()) : new PeriodConverter(contract.Data.Period);
    }

    /// <summary>
    /// Expects the model and its Data to be non-null, because Data is dereferenced directly.
    /// </summary>
    [CanBeNull]
    private static ts_DataContractConfirmation GetContractDocument([NotNull] ContractConverterModel contract)
    {
      // Keeps confirmations of type Contract that are Valid and have a CreateAt other than
      // DateTime.MinValue, then returns the earliest by CreateAt. For example, valid contract
      // documents created on day 5 and day 2 give the day-2 one. No match gives null.
      return
          contract.Data.ContractConfirmations.Where(c => c.DocumentType == ts_DataContractConfirmation.ts_DocumentType.Contract && c.ValidityStatus == ts_DataContractConfirmation.ts_ValidityStatus.Valid && c.CreateAt != DateTime.MinValue)
              .OrderBy(c => c.CreateAt)
              .FirstOrDefault();
    }

    /// <summary>
    /// Builds every plain field once. Each entry reads the model when the field is resolved, not
    /// now, and the list is turned into a case-insensitive dictionary keyed by each field's Name.
    /// </summary>
    private static void CreateMainFunctions()
    {
      m_fieldsLookup = new List<IConverterField>
      {
        new DynamicConverterField<ContractConverterModel>("salaryLevel", (con, s) =>
        {
          // The field setting must carry a DateTime, which selects the salary in force on that
          // day. Any other setting, including none, gives an empty string.
          if (!(s.Settings is DateTime date))
            return string.Empty;

          return con.Data.GetPeriodFeeSalary(date, true).SalaryLevel.Name;
        }),
        new DynamicConverterField<ContractConverterModel>("salaryLevelShort", (con, s) =>
        {
          if (!(s.Settings is DateTime date))
            return string.Empty;

          return con.Data.GetPeriodFeeSalary(date, true).SalaryLevel.ShortName;
        }),
        new DynamicConverterField<ContractConverterModel>("description", (con, s) => con.Data.ContractDescription) {Obsolete = new ObsoleteAttribute()},
        new DynamicConverterField<ContractConverterModel>("contractNo", (con, s) => con.Data.ExternalContractNo),
        new DynamicConverterField<ContractConverterModel>("internalId", (con, s) => con.Data.ContractId.ToString()),
        new DynamicConverterField<ContractConverterModel>("season", (con, s) =>
        {
          // Seasons are looked up only when both StartDate and EndDate exist. All overlapping
          // season names are joined with ", ", so seasons "A" and "B" give "A, B".
          if (!con.Data.StartDate.HasValue || !con.Data.EndDate.HasValue)
            return string.Empty;

          return ts_DataSeason_C.GetOverlappingSeasons(con.Data.Period).JoinToString(", ", n => n.Name);
        }), 
        new DynamicBoolConverterField<ContractConverterModel>("journeyIsOrganizedByUs", c => c.ContractDetail?.JourneyIsOrganizedByUs),
        new DynamicBoolConverterField<ContractConverterModel>("accommodationIsOrganizedByUs", c => c.ContractDetail?.AccommodationIsOrganizedByUs),
        new DynamicNumberConverterField<ContractConverterModel>("agencyFee", c => c.ContractDetail == null ? 0.0 :((c.ContractDetail.AgencyPercentThaeater) + (c.ContractDetail.AgencyPercentGuest)), "N2"),
        new DynamicNumberConverterField<ContractConverterModel>("agencyFeeActor", c => c.ContractDetail == null ? 0.0 : c.ContractDetail.AgencyPercentGuest, "N2"),
        new DynamicNumberConverterField<ContractConverterModel>("agencyFeeTheater", c => c.ContractDetail == null ? 0.0 : c.ContractDetail.AgencyPercentThaeater, "N2"),
        new DynamicEnumConverterField<ContractConverterModel>("salesTaxType", Resources.ContractConverter_SalesTaxType_Description, c => (ts_DataTaxes.TaxType?)c.Data.SalesTaxType),

        new DynamicNumberConverterField<ContractConverterModel>("travelCostsRehearsal", c => c.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeFahrt, true, ts_DataContractEngagement.eVAbrechnung.DiaetenReise)), "N2"),
        new DynamicConverterField<ContractConverterModel>("travelCostsRehearsalWord", (con, s) => con.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeFahrt, true, ts_DataContractEngagement.eVAbrechnung.DiaetenReise)).ConvertCurrency()),
        new DynamicNumberConverterField<ContractConverterModel>("travelExpensesFlat", c => c.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeFahrt, true, ts_DataContractEngagement.eVAbrechnung.DiaetenReise)), "N2"),
        new DynamicConverterField<ContractConverterModel>("travelExpensesFlatword", (con, s) => con.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeFahrt, true, ts_DataContractEngagement.eVAbrechnung.DiaetenReise)).ConvertCurrency()),
        new DynamicNumberConverterField<ContractConverterModel>("overnightExpensesFlatrehearsal", c => c.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeUbernachtung, true, ts_DataContractEngagement.eVAbrechnung.DiaetenReise)), "N2"),
        new DynamicConverterField<ContractConverterModel>("overnightExpensesFlatword", (con, s) => con.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeUbernachtung, true, ts_DataContractEngagement.eVAbrechnung.DiaetenReise)).ConvertCurrency()),

        new DynamicBoolConverterField<ContractConverterModel>("isPrimaryContract", c => c.Data.IsPrimaryContract),
        new DynamicFieldDataConverterField<ContractConverterModel>(m => m.Data.ContractFields.Select(f => f.AsFieldData())),

        Fees("contractSalaryRules"),
        Fees("fees"),
        Fees("performanceFees", MaturityCostType.Performance),
        Fees("rehearsalFees", MaturityCostType.FeeRehearsal),
        Fees("coverFees", MaturityCostType.CoverFee),
        Fees("extraFees", MaturityCostType.extraTax),
        Fees("salaries", MaturityCostType.Salary),
        Fees("accommodationCosts", MaturityCostType.UbernachtungReise),
        Fees("travelCosts", MaturityCostType.Reise),
        Fees("miscellaneousCosts", MaturityCostType.Sonstige),

        new TotalFeeConverterField(),
        new DynamicConverterField<ContractConverterModel>("payOff",
            GetDetail(con => con.PayType.ToString())),
        new DynamicConverterField<ContractConverterModel>("orderNumber",
            GetEmployeeContract(con => con.Data.GetContractDepartment(Date.Today)?.Sort.ToString())),
        new DynamicConverterField<ContractConverterModel>("workingTimeInformations",
            (con, s) => con.Data?.GetWorkingTimeInformations()),
        new DynamicStringConverterField<ContractConverterModel>("status",
            c => c.Data.ContractApprovalStatus.Name),
        new DynamicConverterField<ContractConverterModel>("documentCreateDate", GetContractDocumentCreateDate),

        new
            DynamicListConverterField
            <ContractConverterModel, ts_DataContractSalaryRules, ContractSalaryRuleConverter>("feePeriodsList",
                contract => contract.Data.ContractSalaryRules,
                (contract, roles) => new ContractSalaryRuleConverter(contract.Data.ContractSalaryRules),
                (role, s) => true),
        new
            DynamicListConverterField
            <ContractConverterModel, ContractEngagementConverterModel, ContractRoleConverter>("engagements",
                contract =>
                    contract.Data.ContractEngagements.Select(n => new ContractEngagementConverterModel(contract, n)),
                GetContractEngagementConverter,
                (role, s) => true),
        new
            PersStatusListConverterField<ContractConverterModel>("contractPeriodPersStatus",
                Resources.ContractConverter_contractPeriodPersStatus_Description,
                a => new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter()
                {
                  Period = a.Data.Period,
                  Person = a.Data.Person
                }),
                a => a.Data.Period.GetDateTimePeriod()),
        new
            PersStatusListConverterField<ContractConverterModel>("activityPeriodPersStatus",
                Resources.ContractConverter_CreateMainFunctions_activityPeriodPersStatus_Description,
                a => new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter()
                {
                  Period = GetActivityPeriod(a.Data),
                  Person = a.Data.Person
                }),
                a => a.Data.Period.GetDateTimePeriod()),
        new
            DynamicListConverterField
            <ContractConverterModel, ts_DataSalaryLevelData, SalaryLevelDataConverter>(
                "hireGroupFees",
                contract => contract.Data.GetSalaryFeesValidFor(contract.Data.Period),
                (contract, data) => new SalaryLevelDataConverter(data),
                (data, strings) => true),
        new
            DynamicListConverterField
            <ContractConverterModel, ts_DataProduction, ProductionConverter>(
                "assignedProductions",
                contract =>
                    contract.Data.GetProductionAssignments()
                        .Select(r => r.Production)
                        .Distinct(),
                (contract, data) => new ProductionConverter(data.ToList(), contract.Data.Period),
                (data, strings) => true),
        new
            DynamicShiftConverterField
            <ContractConverterModel>("Shifts",
                Resources.ContractConverter_ShiftsDescription,
                a => new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(a.Data.Period)
                {
                  Contract = a.Data,
                  DutyRosterType = ts_DataRosterType_C.GetArbeitsplan()
                }).GetDutyDays().ToList()),
        new
            DynamicListConverterField
            <ContractConverterModel, ts_DataQualification_Person, PersonQualificationConverter>(
                "qualifications",
                contract => contract.Data.PersonQualifications,
                (contract, personQualifications) => new PersonQualificationConverter(personQualifications.ToList()),
                (pq, s) => true),

        new
            DynamicListConverterField
            <ContractConverterModel, ts_DataCostUnit, Payment.CostUnitConverter>(
                "costUnits",
                contract => contract.Data.ContractEngagements.Select(n => n.GetEffectivCostUnit(contract.Data.Period)).Where(n => n != null).ToList(),
                (contract, cu) => new Payment.CostUnitConverter(cu.ToList()),
                (pq, s) => true),

        new
            DynamicListConverterField
            <ContractConverterModel, ts_DataQualification_Person, PersonQualificationConverter>(
                "nonContractualQualifications",
                contract => contract.Data.Person.Qualifications.Except(contract.Data.PersonQualifications),
                (contract, personQualifications) => new PersonQualificationConverter(personQualifications.ToList()),
                (pq, s) => true),
        new TravelStepListConverterField<ContractConverterModel>("TravelSteps",
            Resources.TravelConverter_TravelSteps_Description, travel =>
                travel.Data.Travels.SelectMany(n => n.TravelSteps).OrderBy(n => n.Start).ToList(),
            (travel, step) => travel.Data.Travels.Any(n => n.TravelId == step.TravelId)),
        new ContractFieldConverterField(),

        new DynamicListConverterField
            <ContractConverterModel, ts_DataTravel,
                Jalbeno.Core.FieldConverter.Converter.Contract.TravelConverter>(
                "travels",
                contract => contract.Data.Travels,
                (contract, travels) =>
                    new Jalbeno.Core.FieldConverter.Converter.Contract.TravelConverter(travels.ToList(), true),
                (pq, s) => true),
        new ContractActivityConverterField("activities",
            ContractActivityConverterField.CastBy.CastIndependent),
        new ContractActivityConverterField("castedActivities",
            ContractActivityConverterField.CastBy.CastByContractPersone),
        new ContractActivityConverterField("notCastedByPersonActivities",
            ContractActivityConverterField.CastBy.NotCastByContractPerson),
        new DynamicListConverterField
            <ContractConverterModel, ts_DataContractBonus,
                Jalbeno.Core.FieldConverter.Converter.Contract.ContractBonusConverter>(
                "Bonuses",
                contract => contract.Data.ContractBonus,
                (contract, contractbonuses) =>
                    new Jalbeno.Core.FieldConverter.Converter.Contract.ContractBonusConverter(
                        contractbonuses),
                (pq, s) => pq.Bonus.ShortName.EqualsAnyIC(s)),
        new ContractCastRoleConverterField("castRoles"),

        new DynamicNumberConverterField<ContractConverterModel>("specialLeaveDays",
            c => c.ContractDetail?.SpecialLeaveDays ?? 0, "0"),
        new DynamicNumberConverterField<ContractConverterModel>("handicappedLeaveDays",
            c => c.ContractDetail?.HandicappedLeaveDays ?? 0, "0"),
        new DynamicDateTimeConverterField<ContractConverterModel>("begin",
                c => c.Data.StartDate) {Obsolete = new ObsoleteAttribute("use period.start")},
        new DynamicDateTimeConverterField<ContractConverterModel>("end",
                c => c.Data.EndDate) {Obsolete = new ObsoleteAttribute("use period.end")},
        new DynamicNumberConverterField<ContractConverterModel>("bonusFee",
            c => c.Data.ContractSalaryRules
                .Where(n => n.EffectivPeriod.OverlapsWith(c.ConverterPeriod, PeriodComparisonType.Intersection) && n.CostType == MaturityCostType.Bonus)
                .Max(n => n.SalaryValue).GetValueOrDefault(),
            "N2") {Obsolete = new ObsoleteAttribute("use extraFees.fee")},
        new DynamicListConverterField
            <ContractConverterModel, ts_DataContractBonus,
                Jalbeno.Core.FieldConverter.Converter.Contract.ContractBonusConverter>(
                "contractBonusList",
                contract => contract.Data.ContractBonus,
                (contract, contractBonuses) =>
                    new Jalbeno.Core.FieldConverter.Converter.Contract.ContractBonusConverter(
                        contractBonuses),
                (pq, s) => pq.Bonus.ShortName.EqualsAnyIC(s)) {Obsolete = new ObsoleteAttribute("use Bonuses")},
        new DynamicNumberConverterField<ContractConverterModel>("travelCostsShow",
            c => c.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeFahrt, true, ts_DataContractEngagement.eVAbrechnung.Abwesend)), "N2") {Obsolete = new ObsoleteAttribute("use engagement(s).TravelCosts.fee")},
        new DynamicConverterField<ContractConverterModel>("travelCostsShowWord",
            (con, s) => NumberToString.Convert((long)con.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeFahrt, true, ts_DataContractEngagement.eVAbrechnung.Abwesend)))) {Obsolete = new ObsoleteAttribute("use engagement(s).TravelCosts.feeInWords")},
        new DynamicNumberConverterField<ContractConverterModel>("hotelCostsShow",
            c => c.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeUbernachtung, true, ts_DataContractEngagement.eVAbrechnung.Abwesend)), "N2") {Obsolete = new ObsoleteAttribute("use engagement(s).AccommodationCosts.fee")},
        new DynamicConverterField<ContractConverterModel>("hotelCostsShowWord",
            (con, s) => NumberToString.Convert((long)con.Data.GetRoles().Sum(n => n.GetFee(MaturityCostType.ProbeUbernachtung, true, ts_DataContractEngagement.eVAbrechnung.Abwesend)))){Obsolete = new ObsoleteAttribute("use engagement(s).AccommodationCosts.feeInWords")},
        new DynamicListConverterField
            <ContractConverterModel, ContractEngagementConverterModel, ContractRoleConverter>(
                "rolesList",
                contract => contract.Data.GetRoles().Select(n => new ContractEngagementConverterModel(contract, n)),
                (contract, roles) => new ContractRoleConverter(roles),
                (role, s) => true) {Obsolete = new ObsoleteAttribute("use engagements")},
        new DynamicNumberConverterField<ContractConverterModel>("guestHolidays",
            Resources.ContractConverter_GuestHolidays_Description,
            c => c.ContractDetail?.GuestLeavedays, "N2"),
        new DynamicNumberConverterField<ContractConverterModel>("nonTarifHolidays",
            Resources.ContractConverter_NonTarifholidays_Description,
            c => (double?)c.Data.ContractDetail?.NonTariffLeaveDays, "N2"),
        new DynamicListConverterField<ContractConverterModel, ts_DataTimeAccountMonthValue,
            TimeAccountMonthValueConverter>(
            "entitlementslist",
            contract => contract.Data.TimeAccountMonths.Where(n => n.ZmType == ts_DataTimeAccountMonthValue.eZmType.Holiday),
            (contract, monthvalues) => new TimeAccountMonthValueConverter(monthvalues),
            (monthAccount, strings) => monthAccount.TimeAccount.Code.EqualsAnyIC(strings)),

        new DynamicConverterField<ContractConverterModel>("currencyName",
            (c, s) => c.Data.ForeignCurrency != null ? c.Data.ForeignCurrency.CurrencyName : ts_evt.CurrencyName) {Obsolete = new ObsoleteAttribute("use Currency.Name")},
        new DynamicConverterField<ContractConverterModel>("currencySymbol",
            (c, s) => c.Data.ForeignCurrency != null ? c.Data.ForeignCurrency.CurrencySymbol : ts_evt.CurrencySymbol) {Obsolete = new ObsoleteAttribute("use Currency.Symbol")},
        new DynamicConverterField<ContractConverterModel>("currencyISOCode",
            (c, s) => c.Data.ForeignCurrency != null ? c.Data.ForeignCurrency.CurrencyISOCode : ts_evt.CurrencyISOCode) {Obsolete = new ObsoleteAttribute("use Currency.ISOCode")},

        new DynamicConverterField<ContractConverterModel>("workareaName",
                GetEmployeeContract(con => con.Data.GetContractDepartment(Date.Today)?.WorkArea.Name)) {Obsolete = new ObsoleteAttribute("use WorkArea.Name")},
        new DynamicConverterField<ContractConverterModel>("departmentName",
                GetEmployeeContract(con => con.Data.GetContractDepartment(Date.Today)?.WorkArea.Department.Name)) {Obsolete = new ObsoleteAttribute("use Department.Name")},

        new DynamicConverterField<ContractConverterModel>("memoGeneral",
            (c, s) => GetFieldData(c.Data, "additional")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicConverterField<ContractConverterModel>("memoInternal",
            (c, s) => GetFieldData(c.Data, "internal")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicConverterField<ContractConverterModel>("memoPerformance",
            (c, s) => GetFieldData(c.Data, "performance")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicConverterField<ContractConverterModel>("memoRehearsal",
                    (c, s) => GetFieldData(c.Data, "rehearsal")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicConverterField<ContractConverterModel>("memoHotel",
            (c, s) => GetFieldData(c.Data, "accommodation")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicConverterField<ContractConverterModel>("memoTravel",
            (c, s) => GetFieldData(c.Data, "travel")) {Obsolete = new ObsoleteAttribute("Details")},

        new DynamicBoolConverterField<ContractConverterModel>("gratuity",
                    (c) => GetBoolFieldData(c.Data, "donations")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicBoolConverterField<ContractConverterModel>("bargaining",
                    (c) => GetBoolFieldData(c.Data, "feeNegotiation")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicBoolConverterField<ContractConverterModel>("hasPriority",
                    (c) => GetBoolFieldData(c.Data, "priority")) {Obsolete = new ObsoleteAttribute("Details")},
        new DynamicBoolConverterField<ContractConverterModel>("foreignerTax", Resources.ContractConverter_ForeignerTax_Description,
                    (c) => GetBoolFieldData(c.Data, "foreignersTax")) {Obsolete = new ObsoleteAttribute("Details")},

        new DynamicConverterField<ContractConverterModel>("holidays",
                    (con, s) => con.Data.ContractDetail?.NonTariffLeaveDays.ToString()) {Obsolete = new ObsoleteAttribute("nonTarifHolidays")},
      }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Factory for the "engagements" list field. Missing contract data gives a role converter over
    /// a null model instead of over the passed engagements.
    /// </summary>
    private static IConverter GetContractEngagementConverter(ContractConverterModel contract, IEnumerable<ContractEngagementConverterModel> roles)
    {
      if (contract?.Data == null)
        return new ContractRoleConverter((ContractEngagementConverterModel)null);

      return new ContractRoleConverter(roles);
    }

    /// <summary>
    /// Returns the DisplayText of the first contract field whose type code matches fieldCode under
    /// EqualsIC, or an empty string when none matches. Expects a non-null contract.
    /// </summary>
    public static string GetFieldData(ts_DataContract contract, string fieldCode)
    {
      var field = contract.ContractFields.FirstOrDefault(n => n.ContractFieldType.Code.EqualsIC(fieldCode));

      if (field == null)
        return string.Empty;

      return field.DisplayText;
    }

    /// <summary>
    /// Returns the stored value only when the first matching field holds a bool. A DataValue such
    /// as the string "true" gives false.
    /// </summary>
    public static bool GetBoolFieldData(ts_DataContract contract, string fieldCode)
    {
      var field = contract.ContractFields.FirstOrDefault(n => n.ContractFieldType.Code.EqualsIC(fieldCode));

      if (field == null || !(field.DataValue is bool))
        return false;

      return (bool)field.DataValue;
    }

    /// <summary>
    /// Builds a list field over salary rules that have a salary or salary level and whose effective
    /// period intersects the model's ConverterPeriod. The converter then keeps only costType, when
    /// one is given. For example, with rules A (Performance, overlapping), B (Salary, overlapping)
    /// and C (Performance, outside), "performanceFees" gets A only and "fees" gets A and B.
    /// </summary>
    private static IConverterField Fees(string name, MaturityCostType? costType = null)
    {
      return new DynamicListConverterField<ContractConverterModel, ts_DataContractSalaryRules,
          ContractSalaryRuleConverter>(name,
          (ContractConverterModel contract) =>
          {
            return contract.Data.ContractSalaryRules.Where(r => r.HasSalaryOrSalaryLevel && r.EffectivPeriod.OverlapsWith(contract.ConverterPeriod, PeriodComparisonType.Intersection));
          },
          (contract, rules) => new ContractSalaryRuleConverter(rules.Where(n => costType == null || n.CostType == costType).ToList()),
          (rule, s) => rule.Account.Code.EqualsAnyIC(s));
    }

    /// <summary>
    /// Finds the span from the earliest to the latest performance or rehearsal
    /// (IsInternalActerRehearsal) among the contract's assigned productions within its Period.
    /// Activities on days 3, 10 and 7 give a Zeitraum from day 3 to day 10.
    /// </summary>
    public static Zeitraum GetActivityPeriod([NotNull] ts_DataContract contract)
    {
      var activities = contract.GetAssignedProductions().SelectMany(n => n.GetActivitiesByPeriod(contract.Period).Activities)
        .Where(n => n.ActivityType.IsPerformance || n.ActivityType.IsInternalActerRehearsal).ToList();

      if (activities.Count > 0)
        return new Zeitraum(activities.Min(n => n.Date), activities.Max(n => n.Date));

      // Without such activities, a zero-length period starting and ending at
      // ts_DateTime.BaseDatePeriod.Start is returned.
      return new Zeitraum(ts_DateTime.BaseDatePeriod.Start, ts_DateTime.BaseDatePeriod.Start);
    }

    /// <summary>
    /// ToShortDateString formats with the current culture, so the text varies with the running
    /// thread's culture.
    /// </summary>
    private static string GetContractDocumentCreateDate(ContractConverterModel contract, IConverterFieldSetting setting)
    {
      var document = GetContractDocument(contract);

      if (document == null)
        return string.Empty;

      return document.CreateAt.ToShortDateString();
    }

    /// <summary>
    /// Wraps a detail-only formatter so that a model without ContractDetail yields an empty string
    /// instead of calling func.
    /// </summary>
    private static Func<ContractConverterModel, IConverterFieldSetting, string> GetDetail(Func<ts_DataContractDetails, string> func)
    {
      return (con, s) => con.ContractDetail == null ? string.Empty : func(con.ContractDetail);
    }

    /// <summary>
    /// Gives an empty string unless a non-new contract department exists for Date.Today, and calls
    /// func only after that check. GetContractDepartment is called again for each check, and again
    /// inside func where func uses it.
    /// </summary>
    private static Func<ContractConverterModel, IConverterFieldSetting, string> GetEmployeeContract(
        Func<ContractConverterModel, string> func)
    {
      return (con, s) =>
          con.Data.GetContractDepartment(Date.Today) == null ||
          con.Data.GetContractDepartment(Date.Today).IsNew
          ? string.Empty :
          func(con);
    }

    /// <summary>A converter without a contract, e.g. to list the field names.</summary>
    public ContractConverter()
      : this((ContractConverterModel)null)
    {
    }

    /// <summary>
    /// Wraps one contract, which may be null, in a new model.
    /// </summary>
    public ContractConverter([CanBeNull] ts_DataContract data)
      : base(new ContractConverterModel(data))
    {
    }

    public ContractConverter([CanBeNull] ContractConverterModel data)
      : base(data)
    {
    }

    /// <summary>
    /// Passes the period into the model. Fees and bonusFee read the model's ConverterPeriod.
    /// </summary>
    public ContractConverter([NotNull] ts_DataContract data, [NotNull] Zeitraum period)
      : base(new ContractConverterModel(data, period))
    {
    }

    /// <summary>
    /// Each contract is wrapped through Select, which is deferred, so the models are created when
    /// the base enumerates the sequence.
    /// </summary>
    public ContractConverter(IList<ts_DataContract> data)
      : base(data.Select(n => new ContractConverterModel(n)))
    {
    }

    public ContractConverter(IList<ContractConverterModel> data)
      : base(data)
    {
    }

    /// <summary>
    /// Backs "role." and "roles." through GetRoles. With roles present the converter gets both the
    /// model and the role list; with none it returns EmptyConverter.
    /// </summary>
    [NotNull]
    private static IConverter GetRoleConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new ContractRoleConverter((ContractEngagementConverterModel)null);

      var contractEngagements = data.Data.GetRoles();
      
      if (contractEngagements.Count > 0)
        return new ContractRoleConverter(data, contractEngagements);

      return new EmptyConverter();
    }

    /// <summary>
    /// Unlike the "contractBonuses" child converter, zero bonuses here give EmptyConverter.
    /// </summary>
    private static IConverter GetBonusConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new ContractBonusConverter((ts_DataContractBonus)null);

      var contractBonus = data.Data.ContractBonus;

      if (contractBonus.Count > 0)
        return new ContractBonusConverter(contractBonus);

      return new EmptyConverter();
    }

    /// <summary>
    /// Reuses ContractRoleConverter but feeds it GetProductionAssignments instead of GetRoles.
    /// </summary>
    [NotNull]
    private static IConverter GetProductionFeesConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new ContractRoleConverter((ContractEngagementConverterModel)null);

      var contractEngagements = data.Data.GetProductionAssignments();

      if (contractEngagements.Count > 0)
        return new ContractRoleConverter(data, contractEngagements);

      return new EmptyConverter();
    }

    /// <summary>
    /// Hands all ContractEngagements to the role converter, with no role or production filter.
    /// </summary>
    [NotNull]
    private static IConverter GetEngagement([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new ContractRoleConverter((ContractEngagementConverterModel)null);

      if (data.Data.ContractEngagements.Count > 0)
        return new ContractRoleConverter(data, data.Data.ContractEngagements);

      return new EmptyConverter();
    }

    /// <summary>
    /// Serves "feePeriods." and "periodFees." with all salary rules. Unlike the Fees fields, no
    /// period or cost-type filter is applied.
    /// </summary>
    [NotNull]
    private static IConverter GetPeriodFeesConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new ContractSalaryRuleConverter((ts_DataContractSalaryRules)null);

      var contractPeriodFees = data.Data.ContractSalaryRules;

      if (contractPeriodFees.Count > 0)
      {
        return new ContractSalaryRuleConverter(contractPeriodFees);
      }

      return new EmptyConverter();
    }

    /// <summary>
    /// Also the only direct sub-converter. Without contract data it tries a contact converter over
    /// null, and NoUserRightsException there falls back to EmptyConverter.
    /// </summary>
    [NotNull]
    private static IConverter GetPersonConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
      {
        try
        {
          return new ContactConverter((ts_DataPerson)null);
        }
        catch (NoUserRightsException)
        {
          return new EmptyConverter();
        }
      }

      // With data present, a contract without a Person gives EmptyConverter.
      if (data?.Data?.Person != null)
        return new ContactConverter(data.Data.Person);

      return new EmptyConverter();
    }

    /// <summary>
    /// As with the person, missing rights are caught only on the null-data branch. A contract with
    /// a CostUnit builds the converter without that guard.
    /// </summary>
    [NotNull]
    private static IConverter GetCostUnitConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
      {
        try
        {
          return new Payment.CostUnitConverter((ts_DataCostUnit)null);
        }
        catch (NoUserRightsException)
        {
          return new EmptyConverter();
        }
      }

      if (data.Data.CostUnit != null)
        return new Payment.CostUnitConverter(data.Data.CostUnit);

      return new EmptyConverter();
    }

    /// <summary>
    /// The contract's ForeignCurrency only. Unlike the obsolete currency fields there is no
    /// fallback to ts_evt, so no foreign currency gives EmptyConverter.
    /// </summary>
    [NotNull]
    private static IConverter GetCurrencyConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new Payment.CurrencyConverter(null);

      if (data.Data.ForeignCurrency != null)
        return new Payment.CurrencyConverter(data.Data.ForeignCurrency);

      return new EmptyConverter();
    }

    /// <summary>
    /// Uses the work area of the contract department for Date.Today. GetContractDepartment is
    /// called twice, once for the check and once for the value.
    /// </summary>
    [NotNull]
    private static IConverter GetWorkAreaConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new WorkAreaConverter((ts_DataWorkArea)null);

      if (data.Data.GetContractDepartment(Date.Today)?.WorkArea != null)
        return new WorkAreaConverter(data.Data.GetContractDepartment(Date.Today)?.WorkArea);

      return new EmptyConverter();
    }
    /// <summary>
    /// Both StartDate and EndDate must be set, and only the first overlapping season is converted.
    /// The "season" field instead lists all of them.
    /// </summary>
    [NotNull]
    private static IConverter GetSeasonConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new SeasonConverter((ts_DataSeason)null);

      if (data.Data.StartDate != null && data.Data.EndDate != null)
      {
        var season = ts_DataSeason_C.GetFirstOverlappingSeasons(data.Data.Period);

        if (season != null)
          return new SeasonConverter(season);
      }
      
      return new EmptyConverter();
    }

    /// <summary>
    /// Walks today's department, then its WorkArea, then its Department, where any null step gives
    /// EmptyConverter.
    /// </summary>
    [NotNull]
    private static IConverter GetDepartmentConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new DepartmentConverter((ts_DataDepartment)null);

      if (data.Data.GetContractDepartment(Date.Today)?.WorkArea?.Department != null)
        return new DepartmentConverter(data.Data.GetContractDepartment(Date.Today)?.WorkArea?.Department);

      return new EmptyConverter();
    }

    /// <summary>
    /// Missing rights are caught only when there is no contract data, as in GetCostUnitConverter.
    /// </summary>
    [NotNull]
    private static IConverter GetBudgetItemConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
      {
        try
        {
          return new Payment.BudgetItemConverter(null);
        }
        catch (NoUserRightsException)
        {
          return new EmptyConverter();
        }
      }

      if (data.Data.BudgetItem != null)
        return new Payment.BudgetItemConverter(data.Data.BudgetItem);

      return new EmptyConverter();
    }

    /// <summary>
    /// Takes the cost center effective on Date.Today, looked up twice.
    /// </summary>
    [NotNull]
    private static IConverter GetCostCenterConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new Payment.CostCenterConverter(null);

      if (data.Data.GetEffectiveCostCenter(Date.Today) != null)
        return new Payment.CostCenterConverter(data.Data.GetEffectiveCostCenter(Date.Today));

      return new EmptyConverter();
    }

    /// <summary>
    /// Materializes the salary data valid for the contract Period and converts only its first
    /// element.
    /// </summary>
    [NotNull]
    private static IConverter GeSalaryLevelConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new SalaryLevelDataConverter((ts_DataSalaryLevelData)null);

      var salaryLevelDatas = data.Data.GetSalaryFeesValidFor(data.Data.Period).ToList();

      if (salaryLevelDatas.Count > 0)
        return new SalaryLevelDataConverter(salaryLevelDatas.First());
      
      return new EmptyConverter();
    }

    /// <summary>
    /// An agency counts only when its PersonId is non-zero. An Agentur object with PersonId 0 gives
    /// EmptyConverter.
    /// </summary>
    [NotNull]
    private static IConverter GetAgencyConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new ContactConverter((ts_DataPerson)null);

      if (data.ContractDetail != null &&
          data.ContractDetail.Agentur != null &&
          data.ContractDetail.Agentur.PersonId != 0)
      {
        return new ContactConverter(data.ContractDetail.Agentur);
      }

      return new EmptyConverter();
    }

    /// <summary>
    /// Returns the agency's contact person, found among the contract person's ChildKontakte. It
    /// needs both AgenturID and Agentur to be set.
    /// </summary>
    [NotNull]
    private static IConverter GetAgencyAgentConverter([CanBeNull] ContractConverterModel data)
    {
      if (data?.Data == null)
        return new ContactConverter((ts_DataPerson)null);

      if (data.ContractDetail != null)
      {
        if (data.ContractDetail.AgenturID != null && data.ContractDetail.Agentur != null)
        {
          // Picks the first child contact whose ChildPersonId equals AgenturID and that has a
          // ContactPersonConnection, then converts that connection's ChildPers.
          var contactPerson =
              data.Data.Person.ChildKontakte.FirstOrDefault(
                  n =>
                      n.ChildPersonId == data.ContractDetail.AgenturID.Value && n.ContactPersonConnection != null);

          if (contactPerson != null)
            return new ContactConverter(contactPerson.ContactPersonConnection.ChildPers);
        }
      }

      return new EmptyConverter();
    }

    /// <summary>
    /// The prefix under which this converter's own field names are exposed.
    /// </summary>
    public override string FieldNamePrefix => "contract.";

    /// <summary>
    /// Each of these properties returns the shared static collection itself, so a change made
    /// through one instance is seen by all instances.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

    public override Dictionary<string, Func<ContractConverterModel, IConverter>> SubConverter
      => SubConverterDictionary;

    protected override List<Func<ContractConverterModel, IConverter>> DirectSubConverter
      => m_directSubConverterLookup;

    /// <summary>
    /// Images come from the contract's person. Without a person, imageStream is set to null and
    /// false is returned, since an out parameter must be assigned on every path.
    /// </summary>
    protected override bool InternalGetImageStream(ContractConverterModel data, string fieldName, out Stream imageStream, string pattern, object parameters,
      IConverterContext converterContext)
    {
      var person = data?.Data?.Person;
      if (person != null)
      {
        // A new contact converter is created for each call and advanced once with MoveNext before
        // GetImageStream is asked for the named image.
        var personConverter = new ContactConverter(person);
        personConverter.MoveNext();
        return personConverter.GetImageStream(fieldName, out imageStream, pattern, parameters, converterContext);
      }

      imageStream = null;
      return false;
    }

    /// <summary>
    /// Builds a new case-insensitive dictionary on every call. Each lambda reads CurrentItem when
    /// it is invoked, so it reflects the item that is current at that moment, not when the
    /// dictionary was built.
    /// </summary>
    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
      return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
      {
        {"productions", () =>
          {
            // Missing data gives a ProductionConverter over null with ts_DateTime.BaseDatePeriod
            // as the period.
            if(CurrentItem?.Data == null)
              return new ProductionConverter((ts_DataProduction)null, ts_DateTime.BaseDatePeriod);

            var productions = CurrentItem.Data.GetProductionAssignments().Select(cr => cr.Production).ToList();

            var period = CurrentItem.Data.Period;

            return new ProductionConverter(productions, period);
          } },

        {"contractPeriodPersStatus", () =>
        {
          if(CurrentItem?.Data == null)
            return new PersStatusConverter((IList<ts_DataPersStatus>)null, ts_DateTime.BaseDatePeriod);

          // The person status collection is loaded for the contract's person and Period, and then
          // passed as an IList together with the contract Period.
          return new PersStatusConverter((IList<ts_DataPersStatus>)new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter()
          {
            Period = CurrentItem.Data.Period,
            Person = CurrentItem.Data.Person
          }), CurrentItem.Data.Period.GetDateTimePeriod());
        }},

        {"activityPeriodPersStatus", () =>
        {
          if(CurrentItem?.Data == null)
            return new PersStatusConverter((IList<ts_DataPersStatus>)null, ts_DateTime.BaseDatePeriod);

          // Status records are filtered by the activity span from GetActivityPeriod, while the
          // reported period is still the contract Period.
          return new PersStatusConverter((IList<ts_DataPersStatus>)new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter()
          {
            Period = GetActivityPeriod(CurrentItem.Data),
            Person = CurrentItem.Data.Person
          }), CurrentItem.Data.Period.GetDateTimePeriod());
        }},

        {"contractProductions", () =>
        {
          if(CurrentItem?.Data == null)
            return new ContractRoleConverter((ContractEngagementConverterModel)null);

          var contractEngagements = CurrentItem.Data.GetProductionAssignments();

          // Null and empty lists both give EmptyConverter, like the other engagement children.
          if(contractEngagements == null || contractEngagements.Count == 0)
            return new EmptyConverter();

          return new ContractRoleConverter(CurrentItem, contractEngagements);
        } },

        {"contractRoles", () =>
        {
          if(CurrentItem?.Data == null)
            return new ContractRoleConverter((ContractEngagementConverterModel)null);

          var contractRoles = CurrentItem.Data.GetRoles();
          
          if(contractRoles == null || contractRoles.Count == 0)
            return new EmptyConverter();

          return new ContractRoleConverter(CurrentItem, contractRoles);
        } },

        {"engagements", () =>
        {
          if(CurrentItem?.Data == null)
            return new ContractRoleConverter((ContractEngagementConverterModel)null);

          var contractEngagements = CurrentItem.Data.ContractEngagements;

          if(contractEngagements == null || contractEngagements.Count == 0)
            return new EmptyConverter();

          return new ContractRoleConverter(CurrentItem, contractEngagements);
        } },

        {"contractPeriodFees", () =>
        {
          if(CurrentItem?.Data == null)
            return new ContractSalaryRuleConverter((ts_DataContractSalaryRules)null);

          var contractPeriodFees = CurrentItem.Data.ContractSalaryRules;

          if(contractPeriodFees == null || contractPeriodFees.Count == 0)
            return new EmptyConverter();

          return new ContractSalaryRuleConverter(contractPeriodFees);
        }},

        {"contractBonuses", () =>
        {
          if(CurrentItem?.Data == null)
            return new ContractBonusConverter((ts_DataContractBonus)null);

          var contractBonus = CurrentItem.Data.ContractBonus;

          // Only null is checked here, so an empty bonus list still gives a
          // ContractBonusConverter, unlike the "contractBonus." sub-converter.
          if(contractBonus == null)
            return new EmptyConverter();

          return new ContractBonusConverter(contractBonus);
        }},

        {"entitlements", () =>
        {
          if(CurrentItem?.Data == null)
            return new TimeAccountMonthValueConverter((ts_DataTimeAccountMonthValue)null);

          // Holiday month values only, materialized so that Count can be checked.
          var monthValues = CurrentItem.Data.TimeAccountMonths
              .Where(v => v.ZmType == ts_DataTimeAccountMonthValue.eZmType.Holiday)
              .ToList();

          if (monthValues.Count > 0)
            return new TimeAccountMonthValueConverter(monthValues);

          return new EmptyConverter();
        }},

        {"allFees", () =>
        {
          if(CurrentItem?.Data == null)
            return new RoleBonusConverter((IRoleBonusFee)null);

          // Loads every bonus and fee for this single contract over its Period. The three fee
          // children each repeat this load with the same arguments.
          var allBonusFee = RoleBonusList.LoadDataAllBonusAndFee(new ReportPeriod(CurrentItem.Data.Period), new List<ts_DataContract> { CurrentItem.Data }, EngageCause.Show, null, null, false, null, false);

          if (allBonusFee != null && allBonusFee.Count > 0)
            return new RoleBonusConverter(allBonusFee);
          
          return new EmptyConverter();
        }},
        {"flatFees", () =>
        {
          if(CurrentItem?.Data == null)
            return new RoleBonusConverter((IRoleBonusFee)null);

          var allBonusFee = RoleBonusList.LoadDataAllBonusAndFee(new ReportPeriod(CurrentItem.Data.Period), new List<ts_DataContract> { CurrentItem.Data }, EngageCause.Show, null, null, false, null, false);

          if (allBonusFee != null && allBonusFee.Count > 0)
            return new RoleBonusConverter(allBonusFee.Where(n => n.Activity == null));
          
          return new EmptyConverter();
        }},
        {"activityFees", () =>
        {
          if(CurrentItem?.Data == null)
            return new RoleBonusConverter((IRoleBonusFee)null);

          var allBonusFee = RoleBonusList.LoadDataAllBonusAndFee(new ReportPeriod(CurrentItem.Data.Period), new List<ts_DataContract> { CurrentItem.Data }, EngageCause.Show, null, null, false, null, false);

          if (allBonusFee != null && allBonusFee.Count > 0)
            return new RoleBonusConverter(allBonusFee.Where(n => n.Activity != null).OrderByDescending(n => n.Activity.Start));
          
          return new EmptyConverter();
        }},
      };
    }
  }

}
