/*
 * Computes yearly leave, special, handicapped, guest and jubilee (anniversary) entitlements for
 * contracts at year close and writes each result as an Entitlement month value on a time account.
 * CalculateHoliday clips each contract to the close year and builds a fresh CalculationSettings.
 * It gets base days from CalculateLeaveDays, adds special and handicapped days, applies part-time
 * pro-rata cuts and the parental-leave deduction, then stores the total. CalculateLeaveDays writes
 * MonthOfEmploymentStartInCloseYear into the shared settings object, and CalculateHoliday reads it
 * afterwards to choose the storage month, so the settings must be built before that call and read
 * after it. All writes go through AddOrSetTimeAccount, which updates an existing value, creates a
 * missing one and leaves manual entries unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;
#nullable disable
namespace Jalbeno.Perso.Management;

public static class EntitlementCalculations
{
    /// <summary>
    /// Returns defaults (FullLeaveDaysFromMonth at its default, every other setting zero, false or
    /// null) when the contract has non-tariff leave days or its entitlement model has no
    /// HolidayCalculationModelSettings, including when the model is null.
    /// </summary>
    private static EntitlementCalculations.CalculationSettings GetCalculationSettings(ts_DataContract contract)
    {
        if ((contract.ContractDetail?.NonTariffLeaveDays ?? 0) > 0 || contract.ContractType.EntitlementRuleModels?.CalculationModelSettings is not HolidayCalculationModelSettings calculationModelSettings)
            return new EntitlementCalculations.CalculationSettings();
        EntitlementCalculations.CalculationSettings settings = new EntitlementCalculations.CalculationSettings();
        
        // MinDemandAfterMonthCount is copied only together with FullDemandAfterMonthCount.
        // Otherwise it stays 0, and GetProportionalDays then applies no minimum.
        if (calculationModelSettings.FullDemandAfterMonthCount.HasValue)
        {
            settings.FullLeaveDaysFromMonth = calculationModelSettings.FullDemandAfterMonthCount.Value;
            settings.MinDemandAfterMonthCount = calculationModelSettings.MinDemandAfterMonthCount;
        }
        // An unset MaxDays leaves MaxLeaveDays at 0, which CalculateSpecialLeaveDays reads as no
        // cap.
        if (calculationModelSettings.MaxDays.HasValue)
            settings.MaxLeaveDays = calculationModelSettings.MaxDays.Value;
        settings.RoundUp = calculationModelSettings.RoundUp;
        settings.BasedOnPeriodOfEmployment = calculationModelSettings.BasedOnPeriodOfEmployment;
        settings.StoreEntitlementInMonthOfEmploymentStart = calculationModelSettings.StoreEntitlementInMonthOfEmploymentStart;
        settings.MaxDaysBetweenContracts = calculationModelSettings.MaxDaysBetweenContracts;
        settings.BasedOnWeeksOfEmployment = calculationModelSettings.BasedOnWeeksOfEmployment;
        return settings;
    }

    /// <summary>
    /// contractCountCalculated is incremented once per stored contract. The two string counters
    /// collect the KeyName of each skipped person, joined by ", ".
    /// </summary>
    public static void CalculateHoliday(
      ts_DataYearClosePeriod yearClose,
      ref int contractCountCalculated,
      ref string contractCountMissingBirthday,
      ref string contractCountMissingFirstContract,
      IList<ts_DataContract> contracts,
      ts_DataTimeAccount leaveTimeAccount)
    {
        // Only a close period of exactly 12 months is processed; any other length writes nothing.
        if (yearClose.PeriodMonth.GetTotalMonth() != 12)
            return;

        // Loads the existing entitlement values for the whole close period, these contracts and
        // this one account, so AddOrSetTimeAccount can update them instead of creating duplicates.
        ts_DataTimeAccountMonthValue_C monthValueC = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, new PeriodMonth(yearClose.VonYearMonth, yearClose.BisYearMonth), (IEnumerable<ts_DataContract>)contracts, (IEnumerable<ts_DataTimeAccount>)new ts_DataTimeAccount[1]
        {
          leaveTimeAccount
        }, (IEnumerable<ts_DataTimeAccountMonthValue.eZmType>)new ts_DataTimeAccountMonthValue.eZmType[1]
        {
          ts_DataTimeAccountMonthValue.eZmType.Entitlement
        });
        foreach (ts_DataContract contract in (IEnumerable<ts_DataContract>)contracts)
        {
            Zeitraum period = contract.Period;
            // Clips the contract to the close year; a contract with no overlap is skipped.
            Zeitraum? periodInCloseYear = period.GetOverlappingPeriod(yearClose.PeriodMonth.GetPeriod(false), PeriodComparisonType.IsContained);
            if (periodInCloseYear.HasValue)
            {
                period = periodInCloseYear.Value;
                // The number of full months inside the close year is what every proportional
                // calculation below scales by.
                int fullMonth = period.FullMonth;
                // Built anew for each contract because CalculateLeaveDays writes
                // MonthOfEmploymentStartInCloseYear into it.
                EntitlementCalculations.CalculationSettings calculationSettings = EntitlementCalculations.GetCalculationSettings(contract);
               
                var leaveDaysInfo = CalculateLeaveDays(yearClose, ref contractCountMissingBirthday, ref contractCountMissingFirstContract, leaveTimeAccount, contract, fullMonth, calculationSettings, periodInCloseYear.Value);
                var twy = leaveDaysInfo.Item1;
                var leaveDays = leaveDaysInfo.Item2;

                // False means a birthday or first contract was missing. The contract is then
                // neither stored nor counted.
                if (twy)
                {
                    // Special days are capped against the base days alone, before handicapped days
                    // are added.
                    double numberOfSpecialHolidayDays = CalculateSpecialLeaveDays(contract, fullMonth, calculationSettings, leaveDays);
                    double handicappedLeaveDays = CalculateHandicappedLeaveDays(contract, fullMonth, calculationSettings);
                    string note = string.Empty;
                    if (numberOfSpecialHolidayDays > 0.0)
                    {
                        note = note.AddWithSpace(string.Format(Resources.YearClose_SpecialLeaveDays, numberOfSpecialHolidayDays));
                        leaveDays += numberOfSpecialHolidayDays;
                    }
                    if (handicappedLeaveDays > 0.0)
                    {
                        note = note.Add(string.Format(Resources.YearClose_HandicappedLeaveDays, handicappedLeaveDays), "/");
                        leaveDays += handicappedLeaveDays;
                    }
                    // Defaults to the first month of the close year. It moves to the
                    // employment-start month only when that option is set and CalculateLeaveDays
                    // filled the month in.
                    YearMonth yearMonth = yearClose.VonYearMonth;
                    if (calculationSettings.StoreEntitlementInMonthOfEmploymentStart && calculationSettings.MonthOfEmploymentStartInCloseYear.HasValue)
                        yearMonth = calculationSettings.MonthOfEmploymentStartInCloseYear.Value;
                    int workingDaysPerWeek = contract.ContractType.WorkingDaysCount;
                    // Falls back to 7 minus the free days per week; for example, 2 free days give
                    // 5. The cast truncates any fraction.
                    if (workingDaysPerWeek == 0)
                        workingDaysPerWeek = (int)(7.0 - contract.ContractType.PersoParameter.FreeDaysPerWeek);
                    // Kept so the parental-leave deduction is based on the entitlement before any
                    // pro-rata cut.
                    double leaveDaysBeforeProRata = leaveDays;
                    int parentalLeaveMonths = 0;
                    // Parental-leave periods only add their full overlapping months. Other
                    // qualifying part-time periods each reduce leaveDays in turn, so a later
                    // period reduces the already reduced, rounded value.
                    foreach (ts_DataContractPartTimePeriods wdPeriod in contract.ContractPartTimePeriods.Where<
                        ts_DataContractPartTimePeriods>(n => n.Period.OverlapsWith(periodInCloseYear.Value, PeriodComparisonType.IsContained)))
                    {
                        period = wdPeriod.Period;
                        Zeitraum ovrPeriod = period.GetOverlappingPeriod(periodInCloseYear.Value).Value;
                        if (wdPeriod.IsParentalLeavePeriod)
                            parentalLeaveMonths += ovrPeriod.FullMonth;
                        else if (EntitlementCalculations.NeedsEntitlementProRata(wdPeriod, workingDaysPerWeek, contract))
                            leaveDays = EntitlementCalculations.CalculateLeaveDaysProRata(periodInCloseYear, wdPeriod, workingDaysPerWeek, ovrPeriod, leaveDays);
                    }
                    // The parental-leave deduction uses the entitlement before any pro-rata cut.
                    // For example, 30 days, 12 months and 3 parental months give 7.5, which
                    // rounds to 8 days deducted.
                    if (parentalLeaveMonths > 0)
                        leaveDays -= System.Math.Round(leaveDaysBeforeProRata / (double)yearClose.PeriodMonth.GetTotalMonth() * (double)parentalLeaveMonths, MidpointRounding.AwayFromZero);
                    EntitlementCalculations.AddOrSetTimeAccount(leaveTimeAccount, contract, leaveDays, note, monthValueC, yearMonth);
                    ++contractCountCalculated;
                }
            }
        }
    }

    /// <summary>
    /// period is the contract's part of the close year, and the caller always passes it with a
    /// value. The cut is the share of that part covered by the part-time period times the share of
    /// working days lost. A period with more working days than the normal count gives a negative
    /// lost share and so raises the days.
    /// </summary>
    private static double CalculateLeaveDaysProRata(Zeitraum? period, ts_DataContractPartTimePeriods wdPeriod, int workingDays, Zeitraum ovrPeriod, double leaveDays)
    {
        int numDays = period.Value.NumDays;
        // For example, with 5 normal and 3 part-time days, lostWorkingDaysPercent is 40. An overlap
        // of 182 of 365 days gives coveredPercent of about 49.9. Then 30 days lose 30*0.499*0.4 ≈ 5.98,
        // which rounds to 24.
        float lostWorkingDaysPercent = 100f - (float) wdPeriod.WorkingDaysCount / (float) workingDays * 100f;
        float coveredPercent = (float) ovrPeriod.NumDays / (float) numDays * 100f;
        double reduction = leaveDays * (double) coveredPercent / 100.0 * (double) lostWorkingDaysPercent / 100.0;
        // The result is rounded to whole days on every call.
        leaveDays = Math.Round(leaveDays - reduction, MidpointRounding.AwayFromZero);
        return leaveDays;
    }

    /// <summary>
    /// All three must hold: the period is flagged for pro-rata, its working-day count differs from
    /// the contract's normal count, and the contract's owner group belongs to the Perso module.
    /// </summary>
    private static bool NeedsEntitlementProRata(
      ts_DataContractPartTimePeriods wdPeriod,
      int wd,
      ts_DataContract contract )
    {
      return wdPeriod.CalculateEntitlementProRata && wdPeriod.WorkingDaysCount != wd && contract.OwnerGroup.Modul == ts_Module.Perso;
    }

    /// <summary>
    /// Checks, in this order: non-tariff days, scaled by months; no entitlement model, giving 0
    /// that is still stored; weeks-of-employment; then a model needing a birth date or contract
    /// start, by employment span or by age; otherwise the first rule's days. All paths except the
    /// first three end in GetProportionalDays. A false flag tells the caller to skip the contract.
    /// </summary>
    private static (bool hasLeaveDays,double leaveDays) CalculateLeaveDays(
      ts_DataYearClosePeriod yearClose,
      ref string contractCountMissingBirthday,
      ref string contractCountMissingFirstContract,
      ts_DataTimeAccount leaveTimeAccount,
      ts_DataContract contract,
      int numberOfMonth,
      EntitlementCalculations.CalculationSettings calculationSettings,
      Zeitraum period)
    {
        if ((contract.ContractDetail?.NonTariffLeaveDays ?? 0) > 0)
            return (true, EntitlementCalculations.GetProportionalDays((double)contract.ContractDetail.NonTariffLeaveDays, numberOfMonth, calculationSettings.FullLeaveDaysFromMonth, 0.0, false));
        ts_DataEntitlementModel entitlementRuleModels = contract.ContractType.EntitlementRuleModels;
        if (entitlementRuleModels == null)
            return (true, 0);
        if (calculationSettings.BasedOnWeeksOfEmployment)
            return (true, EntitlementCalculations.GetLeaveDaysByWeeksOfEmployment(period, entitlementRuleModels));
        double leaveDays = 0.0;
        if (entitlementRuleModels.NeedsBirthDayOrContractstart)
        {
            if (calculationSettings.BasedOnPeriodOfEmployment)
            {
                IList<ts_DataContract> orderedContractsOfModule = EntitlementCalculations.GetOrderedContractsOfModule(contract);
                // The first contract is the start of the unbroken chain of this person's contracts
                // in the module; gaps of up to MaxDaysBetweenContracts days still count as
                // unbroken.
                ts_DataContract firstContractOfPerson = EntitlementCalculations.GetFirstContractOfPerson(contract,orderedContractsOfModule, calculationSettings.MaxDaysBetweenContracts);
                if (firstContractOfPerson == null || !firstContractOfPerson.StartDate.HasValue)
                {
                    contractCountMissingFirstContract = contractCountMissingFirstContract.Add(contract.Person.KeyName, ", ");
                    return (false ,0);
                }
                DateTime date = firstContractOfPerson.StartDate.Value;
                // Only the month of this value is used, to place the employment anniversary in the
                // close year.
                YearMonth yearMonth = new YearMonth(date, leaveTimeAccount.IsMonthWeekPeriod);

                YearMonth year = yearClose.VonYearMonth;
                
                calculationSettings.MonthOfEmploymentStartInCloseYear = new YearMonth? (new YearMonth(year.Year, yearMonth.Month));
                YearMonth? monthOfEmploymentStart = calculationSettings.MonthOfEmploymentStartInCloseYear;
                YearMonth closeYearStart = yearClose.VonYearMonth;
                // If the anniversary month falls before the close start, it is moved 12 months
                // ahead. For example, a close year starting in month 4 and an employment month of
                // 2 give month 2 of the start year, which is earlier, so month 2 of the following
                // year is used.
                if (monthOfEmploymentStart.HasValue ? monthOfEmploymentStart.GetValueOrDefault() < closeYearStart : false)
                {
                    calculationSettings.MonthOfEmploymentStartInCloseYear = new YearMonth? (monthOfEmploymentStart.Value.AddMonths(12));
                }
                DateTime firstDate = yearClose.VonYearMonth.GetFirstDate(leaveTimeAccount.IsMonthWeekPeriod);
                bool storeEntitlementInMonthOfEmploymentStart = calculationSettings.StoreEntitlementInMonthOfEmploymentStart;
                // Service time runs from the first contract's start to the first day of the close
                // year. When entitlement is stored in the anniversary month, only full entitlement
                // years count.
                leaveDays = EntitlementCalculations.GetJubileeDaysByTimeSpan(entitlementRuleModels, date, firstDate, storeEntitlementInMonthOfEmploymentStart);
            }
            else
            {
                // Age is taken on the last day of the close period.
                if (contract.Person.PersDetails != null && contract.Person.PersDetails.DateOfBirth.HasValue)
                {
                    DateTime dateOfBirth = contract.Person.PersDetails.DateOfBirth.Value;
                    YearMonth bisYearMonth = yearClose.BisYearMonth;
                    DateTime lastDay = bisYearMonth.LastDay;
                    leaveDays = EntitlementCalculations.GetLeaveDaysByTimeSpan(entitlementRuleModels, lastDay, dateOfBirth);
                }
                else
                {
                    contractCountMissingBirthday = contractCountMissingBirthday.Add(contract.Person.KeyName, ", ");
                    return (false, 0);
                }
            }
        }
        else
            leaveDays = EntitlementCalculations.GetLeaveJubileeDays(entitlementRuleModels);
        leaveDays = EntitlementCalculations.GetProportionalDays(leaveDays, numberOfMonth, calculationSettings.FullLeaveDaysFromMonth, calculationSettings.MinDemandAfterMonthCount, calculationSettings.RoundUp);
        return (true, leaveDays);
    }

    /// <summary>
    /// Complete weeks in the period times the first rule's days, rounded up. For example, 100 days
    /// give 14 weeks, and 2 days per week give 28. With no rules the result is 0.
    /// </summary>
    private static double GetLeaveDaysByWeeksOfEmployment(
      Zeitraum period,
      ts_DataEntitlementModel model)
    {
        if (model.Modell.Count == 0)
            return 0.0;
        double days = (double) model.Modell[0].Days;
        return Math.Ceiling(Math.Floor((double) period.NumDays / 7.0) * days);
    }

    /// <summary>
    /// Scales the contract's handicapped days by full months, rounding to the nearest day with no
    /// minimum. A contract without details gets 0.
    /// </summary>
    private static double CalculateHandicappedLeaveDays(
      ts_DataContract contract,
      int numberOfMonth,
      EntitlementCalculations.CalculationSettings calculationSettings)
    {
      return contract.ContractDetail == null ? 0.0 : EntitlementCalculations.GetProportionalDays((double) contract.ContractDetail.HandicappedLeaveDays, numberOfMonth, calculationSettings.FullLeaveDaysFromMonth, 0.0, false);
    }

    /// <summary>
    /// In a partial year, if a distribution set matches the contract's special-day count, the days
    /// come from the rule with the largest MonthCount not above the months worked. For example,
    /// rules at 3, 6 and 9 months with 7 months worked pick the 6-month rule, and fewer months than
    /// every rule give 0. Otherwise the days are scaled by months.
    /// </summary>
    private static double CalculateSpecialLeaveDays(
      ts_DataContract contract,
      int numberOfMonth,
      EntitlementCalculations.CalculationSettings calculationSettings,
      double leaveDays)
    {
        double specialLeaveDays = 0.0;
        if (contract.ContractDetail != null && contract.ContractDetail.SpecialLeaveDays > 0)
        {
            // With 12 months this always takes the else branch, where GetProportionalDays returns
            // the full count.
            if (numberOfMonth < 12 && contract.ContractType.EntitlementRuleModels?.CalculationModelSettings is HolidayCalculationModelSettings calculationModelSettings && calculationModelSettings.SpecialLeaveDayDistributions.Any<SpecialLeaveDayDistributionSet>(n => n.SpecialLeaveDays == contract.ContractDetail.SpecialLeaveDays))
            {
                SpecialLeaveDayDistributionSet leaveDayDistributionSet = calculationModelSettings.SpecialLeaveDayDistributions.FirstOrDefault<SpecialLeaveDayDistributionSet>(n => n.SpecialLeaveDays == contract.ContractDetail.SpecialLeaveDays);
                ExtraDayDistributionRule distributionRule = leaveDayDistributionSet != null ? leaveDayDistributionSet.DistributionRules.OrderByDescending<ExtraDayDistributionRule, int>(n => n.MonthCount).FirstOrDefault<ExtraDayDistributionRule>(n => n.MonthCount <= numberOfMonth) : null;
                specialLeaveDays = (double)(distributionRule != null ? distributionRule.ExtraDayCount : 0);
            }
            else
            {
                specialLeaveDays = (double)EntitlementCalculations.GetProportionalDays((double)contract.ContractDetail.SpecialLeaveDays, numberOfMonth, calculationSettings.FullLeaveDaysFromMonth, 0.0, false);
                // Caps base plus special at MaxLeaveDays. If the base alone already exceeds the
                // cap, the result is negative, and the caller only adds positive values.
                if (calculationSettings.MaxLeaveDays > 0.0 && leaveDays + specialLeaveDays > calculationSettings.MaxLeaveDays)
                    specialLeaveDays = calculationSettings.MaxLeaveDays - leaveDays;
            }
        }
      return specialLeaveDays;
    }

    /// <summary>
    /// Contracts whose type has no jubilee model or no rules are skipped without a message. A model
    /// without JubileeCalculationModelSettings, or a person without a first contract, adds a line
    /// to the returned text. There is no 12-month check here, and the value is stored in the first
    /// month of the close year.
    /// </summary>
    public static string CalculateAnniversaryDays(
      ts_DataYearClosePeriod yearClose,
      IList<ts_DataContract> contracts,
      ts_DataTimeAccount anniversaryTimeAccount)
    {
        Dictionary<ts_DataContract, double> jubileeDaysByContract = new Dictionary<ts_DataContract, double>();
        string messages = string.Empty;
        foreach (ts_DataContract contract in (IEnumerable<ts_DataContract>) contracts)
        {
            if ( ( contract.ContractType.JubileeModell != null ) && contract.ContractType.JubileeModell.Modell.Count != 0 )
            {
                if ( !( contract.ContractType.JubileeModell.CalculationModelSettings is JubileeCalculationModelSettings calculationModelSettings ) )
                    messages = messages.AddLine( $"{string.Format( Resources.YearClose_CalculateAnniversaryDays_CheckSettingsText, contract.ContractType.Name) } {Resources.YearClose_CalculateAnniversaryDays_CheckSettings_MessageText}");
                else
                {
                    IList<ts_DataContract> orderedContractsOfModule = EntitlementCalculations.GetOrderedContractsOfModule(contract);
                    // For jubilee, the settings' MaxDays serves as the largest allowed gap between
                    // chained contracts.
                    ts_DataContract firstContractOfPerson = EntitlementCalculations.GetFirstContractOfPerson(contract, orderedContractsOfModule, calculationModelSettings.MaxDays);
                    if (firstContractOfPerson == null || !firstContractOfPerson.StartDate.HasValue)
                    {
                        YearMonth bisYearMonth = yearClose.BisYearMonth;
                        DatePeriod datePeriod = bisYearMonth.GetDatePeriod(false);
                        // The department shown in the message is the one on the contract in the
                        // last month of the close period; without one, the brackets hold an empty
                        // name.
                        var contractDepartment  = contract.GetContractDepartment(datePeriod);
                        string workareaDepartmentName = contractDepartment != null
                            ? contractDepartment.WorkArea.Department.Name
                            : string.Empty;
                        string personWithDepartment = contract.PersonName.AddWithBrackets(workareaDepartmentName);
                        string personContractMessage = $"{personWithDepartment} {Resources.YearClose_CalculateAnniversaryDays_NoEntryDate}";
                        messages = messages.AddLine(personContractMessage);
                        continue;
                    }
                    DateTime start = firstContractOfPerson.StartDate.Value;
                    ts_DataEntitlementModel jubileeModell = contract.ContractType.JubileeModell;
                    YearMonth vonYearMonth = yearClose.VonYearMonth;
                    DateTime firstDate = vonYearMonth.GetFirstDate(anniversaryTimeAccount.IsMonthWeekPeriod);
                    double jubileeDaysByTimeSpan = EntitlementCalculations.GetJubileeDaysByTimeSpan(jubileeModell, start, firstDate, false);
                    // Dictionary.Add throws if the same contract occurs twice in the list.
                    jubileeDaysByContract.Add(contract, jubileeDaysByTimeSpan);
                }
            }
        }
        // Skips loading month values when there is nothing to store.
        if (jubileeDaysByContract.Count == 0)
            return messages;
        ts_DataTimeAccountMonthValue_C monthValueC = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, new PeriodMonth(yearClose.VonYearMonth, yearClose.BisYearMonth), (IEnumerable<ts_DataContract>)contracts, (IEnumerable<ts_DataTimeAccount>)new ts_DataTimeAccount[1]
        {
          anniversaryTimeAccount
        }, (IEnumerable<ts_DataTimeAccountMonthValue.eZmType>)new ts_DataTimeAccountMonthValue.eZmType[1]
        {
          ts_DataTimeAccountMonthValue.eZmType.Entitlement
        });
        foreach (KeyValuePair<ts_DataContract, double> keyValuePair in jubileeDaysByContract)
        {
            EntitlementCalculations.AddOrSetTimeAccount(anniversaryTimeAccount, keyValuePair.Key, keyValuePair.Value, string.Empty, monthValueC, yearClose.VonYearMonth);
        }
        return messages;
    }

    /// <summary>
    /// Loads all contracts of the contract's person in the same module, newest start first.
    /// Contracts without a start date sort last.
    /// </summary>
    private static IList<ts_DataContract> GetOrderedContractsOfModule(ts_DataContract contract)
    {
        return (IList<ts_DataContract>) new ts_DataContract_C( ts_evt.aktConnection , new ContractFilter{
            Persons = ( IEnumerable<ts_DataPerson> ) new ts_DataPerson[1]
            {
                    contract.Person
            } ,
            Modul = contract.OwnerGroup.Modul
        } ).OrderByDescending<ts_DataContract, DateTime?>(c => c.StartDate).ToList<ts_DataContract>();
    }

    /// <summary>
    /// Counts whole calendar months from beginDate to periodStart, ignoring the day. For example,
    /// month 9 of one year to month 1 five years later gives 4 years and 4 months.
    /// </summary>
    private static double GetJubileeDaysByTimeSpan(
      ts_DataEntitlementModel modell,
      DateTime beginDate,
      DateTime periodStart,
      bool onlyFullEntitlement = false)
    {
        int years = periodStart.Year - beginDate.Year;
        int months = periodStart.Month - beginDate.Month;
        if (months < 0)
        {
            --years;
            months += 12;
        }
        // With onlyFullEntitlement, a negative span becomes 0 years and leftover months round up
        // to a full year. For example, 4 years and 4 months become 5 years and 0 months, so no
        // blending takes place.
        if (onlyFullEntitlement)
        {
            if (years < 0)
                years = 0;
            if (months > 0)
            {
                months = 0;
                ++years;
            }
        }
        if (years < -1 && months > 12)
        {
            ++years;
            months -= 12;
        }
        // Both lookups take the first rule in list order whose FromYear the span reaches, so the
        // result depends on how the rules are ordered.
        ts_DataEntitlementRule rule = modell.Modell.FirstOrDefault<ts_DataEntitlementRule>(m => years >= m.FromYear);
        ts_DataEntitlementRule nextYearRule = modell.Modell.FirstOrDefault<ts_DataEntitlementRule>(m => years + 1 >= m.FromYear);
        double days;
        // When the start lies after periodStart, years can be -1 and no rule matches. A next-year
        // rule starting at year 0 then gives its full days.
        if (rule == null && nextYearRule != null && nextYearRule.FromYear == 0)
            days = (double) nextYearRule.Days;
        else
            days = (rule == null ? 0.0 : (double) rule.Days * (double) (12 - months) / 12.0) + (nextYearRule == null ? 0.0 : (double) nextYearRule.Days * (double) months / 12.0);
        return Rounding.RoundValue(days, Round.OneTenth);
    }

    /// <summary>
    /// Loads and writes only the first month of the close period and runs for any period length.
    /// Each overlapping contract with details gets its GuestLeavedays unscaled, including zero.
    /// </summary>
    public static void CalculateGuestHolidays(
      ts_DataYearClosePeriod yearClose,
      IList<ts_DataContract> contracts,
      ts_DataTimeAccount leaveTimeAccount)
    {
        ts_DataTimeAccountMonthValue_C monthValueC = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, new PeriodMonth(yearClose.VonYearMonth, yearClose.VonYearMonth), (IEnumerable<ts_DataContract>)contracts, (IEnumerable<ts_DataTimeAccount>)new ts_DataTimeAccount[1]
        {
          leaveTimeAccount
        }, (IEnumerable<ts_DataTimeAccountMonthValue.eZmType>)new ts_DataTimeAccountMonthValue.eZmType[1]
        {
          ts_DataTimeAccountMonthValue.eZmType.Entitlement
        });
        foreach (ts_DataContract contract in (IEnumerable<ts_DataContract>)contracts)
        {
            Zeitraum period = contract.Period;
            // Unlike CalculateHoliday, the close-year span here follows the account's month-week
            // setting.
            Zeitraum? periodInCloseYear = period.GetOverlappingPeriod(yearClose.PeriodMonth.GetPeriod(leaveTimeAccount.IsMonthWeekPeriod), PeriodComparisonType.IsContained);
            if (periodInCloseYear.HasValue && contract.ContractDetail != null)
            {
                ts_DataContractDetails contractDetail = contract.ContractDetail;
                double guestLeaveDays = contractDetail.GuestLeavedays;
                EntitlementCalculations.AddOrSetTimeAccount(leaveTimeAccount, contract, guestLeaveDays, string.Empty, monthValueC, yearClose.VonYearMonth);
            }
        }
    }

    /// <summary>
    /// Looks up this contract, account and month among the Entitlement values in the loaded
    /// collection. A missing value is created, a manual entry is left as it is, and any other value
    /// has its note and days overwritten.
    /// </summary>
    private static void AddOrSetTimeAccount(
      ts_DataTimeAccount account,
      ts_DataContract contract,
      double days,
      string note,
      ts_DataTimeAccountMonthValue_C zMonatDAL,
      YearMonth yearMonth)
    {
        ts_DataTimeAccountMonthValue month = zMonatDAL.FirstOrDefault<ts_DataTimeAccountMonthValue>(aa => aa.ContractId == contract.ContractId && aa.TimeAccount == account && aa.YearMonth == yearMonth && aa.ZmType == ts_DataTimeAccountMonthValue.eZmType.Entitlement);
        if (month == null)
        {
            month = zMonatDAL.GetNew();
            month.Contract = contract;
            month.ZmType = ts_DataTimeAccountMonthValue.eZmType.Entitlement;
            month.YearMonth = yearMonth;
            month.TimeAccount = account;
        }
        else if (month.IsManualEntry)
            return;
        month.Note = note;
        month.DataValue = days;
        string errorText;
        // A failed save throws with the error text, which stops all remaining contracts in the
        // calling loop.
        if (!month.Save( out errorText))
            throw new Exception(errorText);
    }

    /// <summary>
    /// Uses the first rule's days without checking FromYear; with no rules the result is 0.
    /// </summary>
    private static double GetLeaveJubileeDays(ts_DataEntitlementModel modell)
    {
        return modell.Modell.Count == 0 ? 0.0 : (double) modell.Modell[0].Days;
    }

    /// <summary>
    /// Returns the full days for 12 months, or when month reaches roundToYear and there is no
    /// minimum. Otherwise it scales by month/12 and rounds up or to the nearest day, then raises
    /// the result to the minimum once roundToYear is reached. For example, 30 days, 7 months,
    /// roundToYear 6 and minimum 25 give 17.5, then 18, then 25.
    /// </summary>
    internal static double GetProportionalDays(
      double days,
      int month,
      int roundToYear,
      double minDemandAfterMonthCount,
      bool roundUp)
    {
        if (month == 12 || month >= roundToYear && minDemandAfterMonthCount == 0.0)
            return days;
        double exactDays = days / 12.0 * (double) month;
        double roundedDays = roundUp ? Math.Ceiling(exactDays) : Math.Round(exactDays, MidpointRounding.AwayFromZero);
        if (month >= roundToYear)
            roundedDays = Math.Max(roundedDays, minDemandAfterMonthCount);
        return roundedDays;
    }

    /// <summary>
    /// Age is measured at asOfDate. The result is the days of the first rule in list order whose
    /// FromYear the age reaches, or 0 if none does.
    /// </summary>
    internal static double GetLeaveDaysByTimeSpan(
      ts_DataEntitlementModel modell,
      DateTime asOfDate,
      DateTime start)
    {
        int age = ts_DateTime.CalculateAge(start, asOfDate);
        return modell.Modell.Where<ts_DataEntitlementRule>(modellItem => age >= modellItem.FromYear).Select<ts_DataEntitlementRule, double>(modellItem => (double) modellItem.Days).FirstOrDefault<double>();
    }

    /// <summary>
    /// Walks the person's contracts newest first, skipping any that start after the given contract.
    /// Each remaining contract joins the chain unless its end lies more than
    /// maxDaysBetweenContracts days before the current chain start. For example, a chain start on
    /// day 100 with 30 days allowed stops at a contract ending on day 60 but joins one ending on
    /// day 80. Contracts without an end never break the chain. Returns null if the given contract,
    /// or any contract reached, has no start date.
    /// </summary>
    [CanBeNull]
    private static ts_DataContract GetFirstContractOfPerson(
      ts_DataContract contract,
      IList<ts_DataContract> ordered,
      int maxDaysBetweenContracts)
    {
        ts_DataContract _contract = contract;
        if (!_contract .StartDate.HasValue)
            return null;
        foreach (ts_DataContract orderedContract in (IEnumerable<ts_DataContract>) ordered)
        {
            if (!orderedContract.StartDate.HasValue)
                return null;
            DateTime? orderedStart = orderedContract.StartDate;
            DateTime? contractStart = contract.StartDate;
            if (!(orderedStart.HasValue & contractStart.HasValue ? orderedStart.GetValueOrDefault() > contractStart.GetValueOrDefault() : false))
            {
                DateTime earliestConnectingEnd = _contract.StartDate.Value.AddDays(-(double)maxDaysBetweenContracts);
                DateTime? endDate = orderedContract.EndDate;
                if ( endDate.HasValue && earliestConnectingEnd > endDate.GetValueOrDefault() )
                    return _contract;
                _contract = orderedContract;
            }
        }
        return _contract;
      }

    /// <summary>
    /// Mutable per-contract settings. CalculateLeaveDays fills MonthOfEmploymentStartInCloseYear,
    /// and CalculateHoliday reads it.
    /// </summary>
    internal class CalculationSettings
    {
        public bool BasedOnPeriodOfEmployment { get; set; }

        public bool StoreEntitlementInMonthOfEmploymentStart { get; set; }

        public int MaxDaysBetweenContracts { get; set; }

        /// <summary>
        /// Months from which GetProportionalDays may grant the full amount.
        /// </summary>
        public int FullLeaveDaysFromMonth { get; set; } = HolidayCalculationModelSettings.FullDemandAfterMonthCountDefault;

        public bool RoundUp { get; set; }

        public double MaxLeaveDays { get; set; }

        public int MinDemandAfterMonthCount { get; set; }

        /// <summary>
        /// Null unless the employment-period branch of CalculateLeaveDays ran for this contract.
        /// </summary>
        public YearMonth? MonthOfEmploymentStartInCloseYear { get; set; }

        public bool BasedOnWeeksOfEmployment { get; set; }
    }
}
