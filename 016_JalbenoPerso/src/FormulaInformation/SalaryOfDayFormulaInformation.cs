/*
 * Computes a per-day value for a duty roster entry: the calculated salary, the working hours or
 * one of the contract rates, depending on the report column's output style. GetValue reads the
 * style from the column settings and the tarif settings from the time account. It returns one
 * double, or, when AddCostUnits is set, a list of CostUnitValue that splits the result across cost
 * units using hour shares from GetCostUnits. The salary uses a service rate per work block when
 * the salary level for the date has one, and otherwise the daily rate plus hours times the hourly
 * rate. If a split salary comes out empty, the salary level's fee rules are tried instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Personal.Arbeitszeitkonto;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.FormulaSettings;
using Jalbeno.Perso.Rapport;

namespace Jalbeno.Perso.FormulaInformation
{

    public class SalaryOfDayFormulaInformation : IFormulaInformation
    {

        public ts_DataTimeAccount.eFormula FormulaId => ts_DataTimeAccount.eFormula.CalculatedSalaryOfDay;

        public Type ReportColumnSettingsType => typeof(SalaryOfDayReportColumnSettings);

        /// <summary>
        /// Without column settings of this type the style defaults to CalculatedSalary, and missing
        /// tarif settings fall back to default-constructed ones. The result is a double, or an
        /// IList&lt;CostUnitValue&gt; when AddCostUnits is true.
        /// </summary>
        public object GetValue([NotNull] IDataDienstplanEintrag entry, ts_DataTimeAccount timeAccount, object reportColumnSettings)
        {
            SalaryOfDayReportColumnOutputStyle outputStyle = SalaryOfDayReportColumnOutputStyle.CalculatedSalary;
            if (reportColumnSettings is SalaryOfDayReportColumnSettings customSettings)
            {
                outputStyle = customSettings.OutputStyle;
            }

            CalculatedSalaryOfDaySettings settings = timeAccount.GetTimeAccountTarifSettings<CalculatedSalaryOfDaySettings>(entry.Contract)
                                                     ?? new CalculatedSalaryOfDaySettings();

            if (settings.AddCostUnits)
            {
                return GetCostUnitValues(entry, outputStyle, settings);
            }

            return GetValue(entry, outputStyle, settings);
        }

        /// <summary>
        /// Any style not listed in the switch yields 0.
        /// </summary>
        private double GetValue(IDataDienstplanEintrag entry, SalaryOfDayReportColumnOutputStyle outputStyle, CalculatedSalaryOfDaySettings settings)
        {
            switch (outputStyle)
            {
                case SalaryOfDayReportColumnOutputStyle.CalculatedSalary: return CalculateSalary(entry, settings);
                case SalaryOfDayReportColumnOutputStyle.WorkHours: return WorkingHours(entry, settings.OnlyPresentTime, settings.RoundUp);
                case SalaryOfDayReportColumnOutputStyle.HourlySalaryRate: return GetHourlyRateOfContract(entry);
                case SalaryOfDayReportColumnOutputStyle.DailySalaryRate: return GetDailyRateOfContract(entry);
                case SalaryOfDayReportColumnOutputStyle.ServiceSalaryRate: return GetServiceRateOfContract(entry);
            }

            return 0;
        }

        /// <summary>
        /// Example: 450 minutes without rounding up gives 7.5 hours; with a daily rate of 20 and an
        /// hourly rate of 12 this is 20 + 90 = 110 before RoundUpDigits is applied. Zero hours
        /// returns 0, so the daily rate alone is never paid for a day with no work.
        /// </summary>
        private double CalculateSalaryWithoutServiceRate(IDataDienstplanEintrag entry, CalculatedSalaryOfDaySettings settings)
        {
            double hours = WorkingHours(entry, settings.OnlyPresentTime, settings.RoundUp);
            if (hours == 0)
            {
                return 0;
            }

            return RoundResult(GetDailyRateOfContract(entry) + (hours * GetHourlyRateOfContract(entry)), settings.RoundUpDigits);
        }

        /// <summary>
        /// A zero service rate selects the daily-plus-hourly formula; GetServiceRateOfContract also
        /// returns 0 when no salary rules or level data exist.
        /// </summary>
        private double CalculateSalary(IDataDienstplanEintrag entry, CalculatedSalaryOfDaySettings settings)
        {
            double serviceRate = GetServiceRateOfContract(entry);
            if (serviceRate == 0)
            {
                return CalculateSalaryWithoutServiceRate(entry, settings);
            }

            return CalculateSalaryWithServiceRate(entry, settings, serviceRate);
        }

        /// <summary>
        /// The daily rate is added only when the service salary is nonzero.
        /// </summary>
        private double CalculateSalaryWithServiceRate(IDataDienstplanEintrag entry, CalculatedSalaryOfDaySettings settings, double serviceRate)
        {
            double hourlyRate = GetHourlyRateOfContract(entry);
            double serviceSalary = CalculateServiceSalary(entry, serviceRate, hourlyRate, settings);
            if (serviceSalary == 0)
            {
                return 0;
            }

            return RoundResult(GetDailyRateOfContract(entry) + serviceSalary, settings.RoundUpDigits);
        }

        /// <summary>
        /// With OnlyPresentTime, each work block earns the service rate plus its paid minutes
        /// (unplanned paid breaks included) times the hourly rate, and each block is rounded up
        /// separately. Otherwise a block's hours come from the entry's WorkShifts that belong to
        /// it, blocks with zero hours earn no service rate, and the remaining other minutes are
        /// paid at the hourly rate on top.
        /// </summary>
        private double CalculateServiceSalary(IDataDienstplanEintrag entry, double serviceRate, double hourlyRate, CalculatedSalaryOfDaySettings settings)
        {
            if (settings.OnlyPresentTime)
            {
                // Example: blocks of 180 and 240 minutes with a service rate of 30 and an hourly
                // rate of 10, not rounded up, give 30 + 30 and 30 + 40, which sum to 130.
                return entry.GetWorkBlocks().Select(b => RoundResult(serviceRate + (GetHours(b.PaidWorkTimeWithUnplannedPaidBreak, settings.RoundUp) * hourlyRate), settings.RoundUpDigits)).Sum();
            }

            double serviceSalary = entry.GetWorkBlocks().Select(
                                           b =>
                                           {
                                               // The set of the block's shifts filters WorkShifts
                                               // so that only this block's working minutes are
                                               // counted.
                                               HashSet<ts_Schicht> blockShifts = b.Shifts().Select(s => s.Shift).ToHashSet();
                                               double hours = GetHours(entry.WorkShifts.Where(w => blockShifts.Contains(w.Shift)).Sum(w => w.WorkingMinutes), settings.RoundUp);
                                               if (hours == 0)
                                               {
                                                   return 0.0;
                                               }

                                               return RoundResult(serviceRate + (hours * hourlyRate), settings.RoundUpDigits);
                                           })
                                   .Sum();

            // This term is added even when every block has zero hours. If PaidOffWorkingMinutes
            // exceeds OtherWorkingMinutes, the difference is negative and lowers the total.
            double otherHours = RoundResult(GetHours(entry.OtherWorkingMinutes - entry.PaidOffWorkingMinutes, settings.RoundUp) * hourlyRate,
                                            settings.RoundUpDigits);

            return serviceSalary + otherHours;
        }


        /// <summary>
        /// The rate styles give a single value with no cost unit, dated to the entry's day. Salary
        /// and hours are split by cost unit. An unlisted style gives an empty list.
        /// </summary>
        private IList<CostUnitValue> GetCostUnitValues(IDataDienstplanEintrag entry, SalaryOfDayReportColumnOutputStyle outputStyle, CalculatedSalaryOfDaySettings settings)
        {
            List<CostUnitValue> tasks = new List<CostUnitValue>();
            switch (outputStyle)
            {
                case SalaryOfDayReportColumnOutputStyle.CalculatedSalary:
                    tasks.AddRange(GetCalculatedSalaryValues(entry, settings));
                    break;
                case SalaryOfDayReportColumnOutputStyle.WorkHours:
                    tasks.AddRange(GetWorkingHours(entry, settings));
                    break;
                case SalaryOfDayReportColumnOutputStyle.HourlySalaryRate:
                    double hourlyRate = GetHourlyRateOfContract(entry);
                    tasks.Add(new CostUnitValue(hourlyRate, new Zeitraum(entry.Date)));
                    break;
                case SalaryOfDayReportColumnOutputStyle.DailySalaryRate:
                    double dailyRate = GetDailyRateOfContract(entry);
                    tasks.Add(new CostUnitValue(dailyRate, new Zeitraum(entry.Date)));
                    break;
                case SalaryOfDayReportColumnOutputStyle.ServiceSalaryRate:
                    double serviceRate = GetServiceRateOfContract(entry);
                    tasks.Add(new CostUnitValue(serviceRate, new Zeitraum(entry.Date)));
                    break;
            }

            return tasks;
        }

        /// <summary>
        /// The tuple's Minutes field holds hours here, because GetCostUnits fills it with the day's
        /// hours or a share of them.
        /// </summary>
        private IEnumerable<CostUnitValue> GetWorkingHours(IDataDienstplanEintrag entry, CalculatedSalaryOfDaySettings settings)
        {
            double hours = WorkingHours(entry, settings.OnlyPresentTime, settings.RoundUp);
            if (hours == 0)
            {
                yield break;
            }

            List<(ts_DataCostUnit CostUnit, double Minutes, double Multiplikator)> costUnits = GetCostUnits(entry, hours, settings.RoundUp);
            foreach (var costUnitValue in costUnits)
            {
                yield return new CostUnitValue(costUnitValue.CostUnit, costUnitValue.Minutes, new Zeitraum(entry.Date), null);
            }
        }

        /// <summary>
        /// The zero-hours check covers both salary paths and the fee-rule fallback. Any() runs the
        /// lazy iterator once, and the caller runs it again when it enumerates the result. The
        /// fallback applies only when the chosen path yields nothing, for example when the daily
        /// and hourly rates are both zero.
        /// </summary>
        private IEnumerable<CostUnitValue> GetCalculatedSalaryValues(IDataDienstplanEintrag entry, CalculatedSalaryOfDaySettings settings)
        {
            double serviceRate = GetServiceRateOfContract(entry);
            double hours = WorkingHours(entry, settings.OnlyPresentTime, settings.RoundUp);
            if (hours == 0)
            {
                return Array.Empty<CostUnitValue>();
            }

            IEnumerable<CostUnitValue> result;
            if (serviceRate == 0)
            {
                result = GetCalculatedSalaryValuesWithoutServiceRate(entry, settings, hours);
            }
            else
            {
                result = GetCalculatedSalaryValuesWithServiceRate(entry, settings, serviceRate, hours);
            }

            if (!result.Any())
            {
                result = GetCalculatedSalaryByRules(entry, hours);
            }

            return result;
        }

        /// <summary>
        /// The whole-day salary, daily rate included, is multiplied by each unit's share and
        /// rounded up per unit, so the parts can add up to slightly more than the day's salary.
        /// </summary>
        private IEnumerable<CostUnitValue> GetCalculatedSalaryValuesWithServiceRate(IDataDienstplanEintrag entry, CalculatedSalaryOfDaySettings settings, double serviceRate, double hours)
        {
            double salary = CalculateSalaryWithServiceRate(entry, settings, serviceRate);
            if (salary == 0)
            {
                yield break;
            }

            List<(ts_DataCostUnit CostUnit, double Minutes, double Multiplikator)> costUnits = GetCostUnits(entry, hours, settings.RoundUp);
            foreach (var costUnitValue in costUnits)
            {
                double result = RoundResult(salary * costUnitValue.Multiplikator, settings.RoundUpDigits);
                yield return new CostUnitValue(costUnitValue.CostUnit, result, new Zeitraum(entry.Date), null);
            }
        }

        /// <summary>
        /// Cost units are built here without rounding up. Rules are sorted by descending Minutes,
        /// so the first match is the highest threshold that the value converted by
        /// ts_Convert.Hour2Int reaches; a rule with a threshold of 0 matches only when no higher
        /// one does. Example: with thresholds 0, 240 and 480 and a converted value of 300, the 240
        /// rule is used. The rule's date rules must also accept Date2.
        /// </summary>
        private IEnumerable<CostUnitValue> GetCalculatedSalaryByRules(IDataDienstplanEintrag entry, double hours)
        {
            List<(ts_DataCostUnit CostUnit, double Minutes, double Multiplikator)> costUnits = GetCostUnits(entry, hours, false);
            ts_DataContractSalaryRules rules = entry.Contract.GetPeriodFeeSalary(entry.Date, true);
            if (rules != null && rules.SalaryLevel != null)
            {
                ts_DataSalaryLevelData salaryLevelData = rules.SalaryLevel.GetSalaryLevelDataByDate(entry.Date);
                int minutes = ts_Convert.Hour2Int(hours);

                if (salaryLevelData != null)
                {
                    FeeRule feeRule = salaryLevelData.FeeRuleSettings.FeeRules.OrderByDescending(r => r.Minutes)
                                                     .FirstOrDefault(n => (n.Minutes == 0 || minutes >= n.Minutes) && n.CheckDateRules(entry.Date2));
                    if (feeRule != null)
                    {
                        // A null digit count rounds up to 2 decimals. The multiplied shares are
                        // not rounded again.
                        double fee = RoundResult(feeRule.Fee, null) + RoundResult(feeRule.HourlyRate * hours, null);

                        foreach (var costUnitValue in costUnits)
                        {
                            double costUnitSalary = fee * costUnitValue.Multiplikator;
                            yield return new CostUnitValue(costUnitValue.CostUnit, costUnitSalary, new Zeitraum(entry.Date), null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The daily rate is split by multiplier, while the hourly rate applies to each unit's own
        /// hours. Example: daily 20, hourly 12, units with 3 and 1 of 4 hours give 20·0.75 + 12·3 =
        /// 51 and 20·0.25 + 12·1 = 17, which total 68, the same as the unsplit formula.
        /// </summary>
        private IEnumerable<CostUnitValue> GetCalculatedSalaryValuesWithoutServiceRate(IDataDienstplanEintrag entry, CalculatedSalaryOfDaySettings settings, double hours)
        {
            double dailyRate = GetDailyRateOfContract(entry);
            double hourlyRate = GetHourlyRateOfContract(entry);
            List<(ts_DataCostUnit CostUnit, double Minutes, double Multiplikator)> costUnits = GetCostUnits(entry, hours, settings.RoundUp);
            if (dailyRate == 0 && hourlyRate == 0 )
            {
                yield break;
            }

            foreach (var costUnitValue in costUnits)
            {
                double salary = RoundResult(dailyRate * costUnitValue.Multiplikator + hourlyRate * costUnitValue.Minutes, settings.RoundUpDigits);
                yield return new CostUnitValue(costUnitValue.CostUnit, salary, new Zeitraum(entry.Date), null);
            }
        }

        /// <summary>
        /// Sums minutes per cost unit from the entry's CostUnitWorkingTime and from its cast
        /// activities. Each returned tuple holds hours and the share of the day's hours. Every
        /// shown caller passes nonzero hours, which the final division relies on.
        /// </summary>
        private List<(ts_DataCostUnit CostUnit, double Minutes, double Multiplikator)> GetCostUnits(IDataDienstplanEintrag entry, double hours, bool roundUp)
        {
            // A missing link anywhere in this chain counts as false. When it is true, each cast
            // counts the entry's total working minutes instead of its own period length.
            bool taskDuration = entry.ContractDepartment?.WorkArea?.Department?.TaskDurationByDutyRosterPeriod == true;
            var costUnitWorkingTimes = ((IEnumerable)entry.CostUnitWorkingTime).Cast<ts_DataCostUnitWorkingTime>()
                                                                                .Select(n => Tuple.Create(n.CostUnit, n.Minutes))
                                                                                .Concat(((IEnumerable)entry.Cast).Cast<ts_DataCast>()
                                                                                                               .Select(n => Tuple.Create(n.Activity.CostUnit,
                                                                                                                                         taskDuration
                                                                                                                                             ? entry.TotalWorkingMinutes
                                                                                                                                             : (int)n.Period.GetTimeSpan().TotalMinutes)))
                                                                                .GroupBy(n => n.Item1)
                                                                                .Select(n => Tuple.Create(n.Key, n.Sum(nn => nn.Item2))).ToList();

            // With no cost unit data, a single entry with a null cost unit takes all the hours.
            if (costUnitWorkingTimes.Count == 0)
            {
                return new List<(ts_DataCostUnit CostUnit, double Minutes, double Multiplikator)> { (null, hours, 1) };
            }

            // A lone cost unit with zero minutes takes all the hours rather than a zero share.
            if (costUnitWorkingTimes.Count == 1 && costUnitWorkingTimes[0].Item2 == 0)
            {
                return new List<(ts_DataCostUnit CostUnit, double Minutes, double Multiplikator)> { (costUnitWorkingTimes[0].Item1, hours, 1) };
            }

            double totalCostUnitHours = GetHours(costUnitWorkingTimes.Sum(c => c.Item2), roundUp);
            return costUnitWorkingTimes.Select(
                                           costUnitWorkingTime =>
                                           {
                                               double costUnitHours = GetHours(costUnitWorkingTime.Item2, roundUp);
                                               // When the units' total differs from the day's
                                               // hours, each unit is scaled so that they add up to
                                               // the day's hours. Example: 120 and 360 minutes
                                               // against 6 worked hours give a total of 8, scaled
                                               // to 1.5 and 4.5, with multipliers 0.25 and 0.75. If
                                               // the total is 0, every unit keeps 0 hours.
                                               if (totalCostUnitHours != hours && totalCostUnitHours != 0)
                                               {
                                                   costUnitHours = (costUnitHours / totalCostUnitHours) * hours;
                                               }

                                               return (costUnitWorkingTime.Item1, costUnitHours, costUnitHours / hours);
                                           })
                                       .ToList();
        }

        /// <summary>
        /// Rounds up (ceiling) to the given number of decimals, using 2 when the value is null or
        /// outside 0 to 4. Example: 12.341 becomes 12.35, and -1.239 becomes -1.23 because the
        /// ceiling moves toward zero.
        /// </summary>
        private double RoundResult(double value, int? roundupDigits)
        {
            double digits = roundupDigits == null || roundupDigits < 0 || roundupDigits > 4 ? 100.0 : Math.Pow(10, roundupDigits.Value);
            return Math.Ceiling(value * digits) / digits;
        }

        /// <summary>
        /// With present time only, the work blocks' paid minutes, unplanned paid breaks included,
        /// are used; otherwise the entry's total working minutes are used.
        /// </summary>
        private double WorkingHours([NotNull] IDataDienstplanEintrag entry, bool onlyPresentTime, bool roundUp)
        {
            return GetHours(
                onlyPresentTime
                    ? entry.GetWorkBlocks().Sum(n => n.PaidWorkTimeWithUnplannedPaidBreak)
                    : entry.TotalWorkingMinutes, roundUp);
        }

        /// <summary>
        /// Rounding up works on whole hours: 61 minutes become 2 hours, while without it they give
        /// about 1.0167.
        /// </summary>
        private static double GetHours(double minutes, bool roundUp)
        {
            if (roundUp)
            {
                return Math.Ceiling(minutes / 60);
            }

            return minutes / 60;
        }

        /// <summary>
        /// Only salary and hours columns are summed. Without column settings of this type a sum is
        /// shown, which matches GetValue's CalculatedSalary default.
        /// </summary>
        public bool ShowSum(object reportColumnSettings)
        {
            if (!(reportColumnSettings is SalaryOfDayReportColumnSettings customSettings))
            {
                return true;
            }

            return customSettings.OutputStyle.EqualsAny(
                SalaryOfDayReportColumnOutputStyle.CalculatedSalary,
                SalaryOfDayReportColumnOutputStyle.WorkHours);
        }


        /// <summary>
        /// The hourly and daily rates are the contract's rates for the entry's date, by billing
        /// unit hour or day.
        /// </summary>
        private static double GetHourlyRateOfContract([NotNull] IDataDienstplanEintrag entry)
        {
            return entry.Contract.GetRate(ts_DataContractEngagement.eVAbrechnung.Stunde, entry.Date);
        }

        private static double GetDailyRateOfContract([NotNull] IDataDienstplanEintrag entry)
        {
            return entry.Contract.GetRate(ts_DataContractEngagement.eVAbrechnung.Tag, entry.Date);
        }

        /// <summary>
        /// Returns 0 when the entry's date has no salary rules or no salary level data. The salary
        /// paths read 0 as having no service rate.
        /// </summary>
        public static double GetServiceRateOfContract([NotNull] IDataDienstplanEintrag entry)
        {
            ts_DataContractSalaryRules pexc = entry.Contract.GetPeriodFeeSalary(entry.Date, true);
            if (pexc == null)
            {
                return 0;
            }

            ts_DataSalaryLevelData pexg = pexc.SalaryLevel?.GetSalaryLevelDataByDate(entry.Date);
            if (pexg == null)
            {
                return 0;
            }

            return pexg.ServiceRate;
        }


    }

}
