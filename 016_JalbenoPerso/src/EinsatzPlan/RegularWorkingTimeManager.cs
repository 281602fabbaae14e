/*
 * Assigns each duty day's regular working time minutes for one period of one contract. Calculate
 * splits the days by whether the contract assigns regular time dynamically on that day. Dynamic
 * days get their minutes from a weekly pool of contract minutes, which is first adjusted for
 * holidays and then handed out day by day. The other days get the contract's minutes for their
 * date. If the contract type has unpaid overtime, a weekly budget of it is then added to regular
 * time, day by day in date order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
	public static class RegularWorkingTimeManager
	{
		/// <summary>
		/// The whole period goes to the dynamic path, which throws unless it spans seven days, so a
		/// contract with dynamic days must be given a week.
		/// </summary>
		public static void Calculate([NotNull] Zeitraum period, [NotNull] ts_DataContract contract,
			[NotNull] IList<ActualDebitDuty> entries)
		{
			// The key is a bool, so there are at most two groups, and both must be handled before
			// the overtime step reads the assigned minutes.
			foreach (var entriesOfType 
				in entries.GroupBy(n => n.Actual.Contract.DynamicAssignRegularWorkingTime(n.Actual.Date2)))
			{
				if (entriesOfType.Key)
				{
					AssignDynamicRegularWorkingTime(period, contract, entriesOfType);
					continue;
				}

				AssignRegularWorkingTimeByDate(entriesOfType, contract);
			}
			// The unpaid overtime step runs over every entry, dynamic or not, after all regular
			// times are set.
			if (contract.ContractType.UnpaidOvertimeMinutes > 0)
			{
				AssignUnpaidWeeklyOvertime(period, contract, entries.Select(e => e.Actual).ToList());
			}
		}

		/// <summary>
		/// Manual regular times are kept, and a missing planned duty passes a null roster. Nothing
		/// is saved here.
		/// </summary>
		private static void AssignRegularWorkingTimeByDate([NotNull] IEnumerable<ActualDebitDuty> entries,
			[NotNull] ts_DataContract contract)
		{
			foreach (var entry in entries.Where(n => !n.Actual.RegularWorkingTimeIsManual))
			{
				entry.Actual.RegularWorkingTimeMinutes =
					entry.Actual.GetRegularWorkingTime(
						contract.WorkingMinutesByDate(entry.Actual.Date, false),
						entry.Debit?.DutyRoster);
			}
		}

		/// <summary>
		/// Only entries that exist and are not manual are changed, and dirty ones are saved, even
		/// after the budget runs out.
		/// </summary>
		private static void AssignUnpaidWeeklyOvertime(Zeitraum weekPeriod, [NotNull] ts_DataContract contract,
			[NotNull] IList<DutyDay> entries)
		{
			var workingPercent = contract.WorkingPercentByDate(weekPeriod.Start);
			// Part-time contracts scale the budget: 120 minutes at 50 percent gives 60, while 0
			// and 100 percent keep the full 120.
			var remainingOvertime = workingPercent == 0 || workingPercent == 100
				? contract.ContractType.UnpaidOvertimeMinutes
				: (int) (contract.ContractType.UnpaidOvertimeMinutes/100d*workingPercent);
			var regularWorkingTime = WeeklyRegularWorkingTime(weekPeriod, contract, entries);
			// The budget is capped by the week's worked minutes above regular time, and never goes
			// below zero.
			var maximumOvertime = Math.Max(entries.Sum(t => t.TotalWorkingMinutes) - regularWorkingTime, 0);
			remainingOvertime = Math.Min(remainingOvertime, maximumOvertime);
			foreach (var date in weekPeriod.Days)
			{
				var entry = entries.FirstOrDefault(n => n.Date == date);
				if (entry == null || entry.RegularWorkingTimeIsManual)
				{
					continue;
				}
				// The budget fills each day's gap up to its worked minutes. With 60 left, a 30
				// minute gap takes 30, then a 45 minute gap takes the last 30.
				var missingRegularWorkingTime =
					Math.Max(entry.TotalWorkingMinutes - entry.RegularWorkingTimeMinutes, 0);
				if (remainingOvertime > 0)
				{
					if (missingRegularWorkingTime <= remainingOvertime)
					{
						remainingOvertime -= missingRegularWorkingTime;
						entry.RegularWorkingTimeMinutes += missingRegularWorkingTime;
					}
					else
					{
						entry.RegularWorkingTimeMinutes += remainingOvertime;
						remainingOvertime = 0;
					}
				}

                if (entry.IsDirty)
                {
                    entry.Save();
                }
			}
		}

		/// <summary>
		/// Days without an entry, or with an empty one, count the contract minutes for the date.
		/// Manual days count their own value, and other days count the entry's adjusted minutes.
		/// </summary>
		private static int WeeklyRegularWorkingTime(Zeitraum weekPeriod, [NotNull] ts_DataContract contract,
				[NotNull] IList<DutyDay> entries)
		{
			return weekPeriod.Days.Sum(t =>
			{
				var regularWorkingTime = contract.WorkingMinutesByDate(t, false);
				var entry = entries.FirstOrDefault(n => n.Date == t);
				if (entry == null)
				{
					return regularWorkingTime;
				}
				if (entry.RegularWorkingTimeIsManual)
				{
					return entry.RegularWorkingTimeMinutes;
				}
				if (entry.IsEmpty)
				{
					return regularWorkingTime;
				}
				return entry.GetRegularWorkingTime(regularWorkingTime);
			});
		}

		/// <summary>
		/// Each weekday's contract minutes form a pool. Each value consumed from the pool goes to
		/// one day, so the week's total stays near the contract's.
		/// </summary>
		private static void AssignDynamicRegularWorkingTime(Zeitraum weekPeriod, [NotNull] ts_DataContract contract,
			[NotNull] IEnumerable<ActualDebitDuty>	origEntries)
		{
			if (weekPeriod.NumDays != 7)
			{
				throw new System.ArgumentException($"7 Days Period required {weekPeriod} (days ({weekPeriod.NumDays})");
			}

			var entries = origEntries.ToList();
			// The list is indexed 0 to 6 from the period start, matching i below.
			var allRegularWTs =
				weekPeriod.Days.Select(n => contract.WorkingMinutesByDate(n, false)).ToList();

			// Holidays can change a day's value or zero another day, so this must run before the
			// pool is copied.
			ReduceRegularWtByHolidayWithoutRegularWt(weekPeriod, contract, allRegularWTs, entries.Select(e => e.Actual)
					.ToList());
			//we save a copy to counts days with working time
			var countableRegularWTs = allRegularWTs.ToList();
			// Counted once, before any values are consumed, and used below to choose the credit
			// mode.
			var countOfDaysWithWorkingTime = countableRegularWTs.Count(n => n > 0);
			var usedTimeAccountWorkingTimeCharge = 0;
			// Days that are decided here leave entries, and what stays is filled by the zero
			// passes and the final loop.
			for (var i = 0; i < 7; i++)
			{
				var date = weekPeriod.Start.AddDays(i);
				var entry = entries.FirstOrDefault(n => n.Actual.Date == date);
				// Days without an entry consume nothing and get no day-off count.
				if (entry == null)
				{
					continue;
				}
				//if type is not manual we need to check the regular working time counts!
				if (entry.Actual.RegularWorkingTimeIsManual || entry.Actual.IsLocked)
				{
					// Manual or locked days keep their minutes and consume their own value, else
					// the weekday's value, else a zero.
					entries.Remove(entry);
					RemoveBesetFittingRegularWT(countableRegularWTs, entry.Actual.RegularWorkingTimeMinutes, allRegularWTs[i]);
					if (entry.Actual.TotalWorkingMinutes > 0)
					{
						usedTimeAccountWorkingTimeCharge++; 
					}
				}
				else if (entry.Actual.IsEmpty)
				{
					// Empty days with a roster are set to 0, then they consume a pool value like
					// manual days.
					if (entry.Actual.DutyRoster != null)
					{
						entry.Actual.RegularWorkingTimeMinutes = 0;
					}
					entries.Remove(entry);
					RemoveBesetFittingRegularWT(countableRegularWTs, entry.Actual.RegularWorkingTimeMinutes, allRegularWTs[i]);
				}
				else
				{
					// Once as many worked days have been counted as the pool holds days with time,
					// the hours are calculated in the other credit mode.
					if (entry.Actual.HasArbeitszeitTypen())
					{
						//1) Low WorkLoad -> Set regular Time to actual time
						// e.g. Working time = 3h ,Regular Worktime = 8h
						// or hours are without regular worktime
						entry.Actual.BerechneStunden(null, entry.Debit?.DutyRoster,
							countOfDaysWithWorkingTime > usedTimeAccountWorkingTimeCharge
								? ts_DataDutyRoster.UseCreditableWorkingTime.forceAug
								: ts_DataDutyRoster.UseCreditableWorkingTime.forceAusnahme);
					}
					if (entry.Actual.TotalWorkingMinutes > 0)
					{
						usedTimeAccountWorkingTimeCharge++; //Wir halten fest wie viele Tage davon tatsächlich arbeit haben
					}
					var regularWorkingTime =
						entry.Actual.GetRegularWorkingTimeByTimeAccount(allRegularWTs[i], entry.Debit?.DutyRoster);
					// The time account changed the minutes, so they are fixed now. The pool gives
					// up the weekday's value if present, else a match for the old minutes.
					if (allRegularWTs[i] != regularWorkingTime)
					{
						var oldRegularWorkingTime = entry.Actual.RegularWorkingTimeMinutes;
						entry.Actual.RegularWorkingTimeMinutes = regularWorkingTime;
						entries.Remove(entry);
						if (countableRegularWTs.Contains(allRegularWTs[i]))
						{
							countableRegularWTs.Remove(allRegularWTs[i]);
						}
						else
						{
							RemoveBesetFittingRegularWT(countableRegularWTs, oldRegularWorkingTime, allRegularWTs[i]);
						}
					}
					else if (allRegularWTs[i] > 0 && allRegularWTs[i] == entry.Actual.TotalWorkingMinutesWithPaidOffWorkingMinutes &&
						countableRegularWTs.Contains(allRegularWTs[i]))
					{
						// Fall 2) Wir haben bezahlte Stunden abgebaut und werden nicht auf 0 reduziert
						// Es ist zwar eine AZ verplant aber parallel werden zusätzlich Stunden böss gemacht

						var workTime = ((IShift)entry.Actual.GetWorkShift(ts_Schicht.Arbeit)).TimeAccount;
						// Only a tariff account whose settings prefer no regular time leaves the
						// day open. That day is given a zero or the lowest value later.
						var prefersNoRegularWorkingTime = false;
						if (workTime?.Formula == ts_DataTimeAccount.eFormula.Tarif)
						{
							// Wenn der Arbeitszeitbuchungsplan in der Zeiterfassung nicht gefunden wird, müssen wir die RegularWorktime setzen
							var foundInTimeRecordingPlan = workTime.GetTimeAccountTarifSettings<TimeAccountSettings.OtherWorkingTimeAccountSettings>(contract);
							prefersNoRegularWorkingTime = foundInTimeRecordingPlan != null && foundInTimeRecordingPlan.PrefersNoRegularWorkingTime;
						}

						if (!prefersNoRegularWorkingTime)
						{
							entry.Actual.RegularWorkingTimeMinutes = regularWorkingTime;
							entries.Remove(entry);
							countableRegularWTs.Remove(allRegularWTs[i]);
						}
					}
				}
				// Runs for every day with an entry, whichever branch decided it.
				DienstplanManager.AssignDayOffCount(entry.Actual, entry.Debit);
			}

			//2) contract->isFreeShift counts
			SetZeroWorkingTime(countableRegularWTs, entries, tuple => tuple.Actual.IsFree);
			//4) days with shifts whose time account prefers no regular working time
			SetZeroWorkingTime(countableRegularWTs, entries,
				tuple => tuple.Actual.WorkShifts.Any(n => n.TimeAccount?.Formula == ts_DataTimeAccount.eFormula.Tarif
					&& n.TimeAccount.GetTimeAccountTarifSettings<TimeAccountSettings.OtherWorkingTimeAccountSettings>(contract)
						?.PrefersNoRegularWorkingTime == true), true);
			//3) days with working shifts with a totalWorkingTime of 0 -> all types with real 0 working hours included wwt, akt and so on
			SetZeroWorkingTime(countableRegularWTs, entries,
				tuple => tuple.Actual.TotalWorkingMinutes == 0 &&
					tuple.Actual.WorkShifts.Any(n => n.TimeAccount?.Formula == ts_DataTimeAccount.eFormula.Verrechnungszeit), true);
			//Handling last entries 

			foreach (var tuple in entries)
			{
				// Once the pool is empty, the days still left keep whatever minutes they had
				// before.
				if (countableRegularWTs.Count == 0)
				{
					break;
				}
				//if we can use the count of working time we do so!
				if (TrySetBesetFittingByWorkingTimeList(countableRegularWTs, tuple.Actual, tuple.Actual.TotalWorkingMinutes))
				{
					continue;
				}
				//if not we just allocate anything to them or
				tuple.Actual.RegularWorkingTimeMinutes = countableRegularWTs[0];
				countableRegularWTs.RemoveAt(0);
			}

			// Every entry of the group is saved, changed or not.
			origEntries.ForEach(n => n.Actual.Save());
		}
		
		/// <summary>
		/// Matches are collected first and removed after, since entries is being enumerated by the
		/// filter.
		/// </summary>
		private static void SetZeroWorkingTime([NotNull] List<int> regularWTs, [NotNull] List<ActualDebitDuty> entries,
				[NotNull] Func<ActualDebitDuty, bool> filter, bool useLowestIfNoZeroAvailable = false)
		{
			var tuplesToEdit = new List<ActualDebitDuty>(2);
			foreach (var tuple in entries.Where(filter))
			{
				//if we can use the count of working time we do so!
				if (TrySetBesetFittingByWorkingTimeList(regularWTs, tuple.Actual, 0, useLowestIfNoZeroAvailable))
				{
					tuplesToEdit.Add(tuple);
				}
			}
			tuplesToEdit.ForEach(n => entries.Remove(n));
		}

		/// <summary>
		/// An exact value is consumed first. With the fallback on, the smallest value is taken
		/// instead, so days that prefer zero still consume a pool value.
		/// </summary>
		private static bool TrySetBesetFittingByWorkingTimeList([NotNull] List<int> regularWTs, [NotNull] DutyDay entry, int totalWorkingMinutes, bool useLowestIfNoZeroAvailable = false)
		{
			if (regularWTs.Contains(totalWorkingMinutes))
			{
				regularWTs.Remove(totalWorkingMinutes);
				entry.RegularWorkingTimeMinutes = totalWorkingMinutes;
				return true;
			}

			if (useLowestIfNoZeroAvailable && regularWTs.Count > 0)
			{
				var min = regularWTs.Min();
				regularWTs.Remove(min);
				entry.RegularWorkingTimeMinutes = min;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Consumes a single pool value. If neither of the two given values is in the pool, it
		/// removes one zero, and nothing at all when there is no zero.
		/// </summary>
		private static void RemoveBesetFittingRegularWT([NotNull] List<int> regularWTs,
			int regularWorkingTimeMinutes, int regularWorkingTimeOfWT)
		{
			if (regularWTs.Contains(regularWorkingTimeMinutes))
			{
				regularWTs.Remove(regularWorkingTimeMinutes);
				return;
			}

			if (regularWTs.Contains(regularWorkingTimeOfWT))
			{
				regularWTs.Remove(regularWorkingTimeOfWT);
				return;
			}
			//is not fitting removing zero
			regularWTs.Remove(0);
		}

		/// <summary>
		/// Adjusts the weekday minutes for each holiday in the week before they are pooled.
		/// </summary>
		private static void ReduceRegularWtByHolidayWithoutRegularWt(Zeitraum weekPeriod, [NotNull] ts_DataContract contract,
																	 [NotNull]  List<int> allRegularWTs,
																	 [NotNull] List<DutyDay> entries)
		{
			for (var i = 0; i <= 6; i++)
			{
				var date = weekPeriod.Start.AddDays(i);
				var holiday = ts_evt.BasicCache.GetHoliday(date);
				if (holiday == null)
				{
					continue;
				}
				// A holiday without an entry is treated as working time.
				var shiftType = entries.FirstOrDefault(n => n.Date == date)?.GetShiftType() ?? ts_DataHolidayCompensationRule.ts_ShiftType.Arbeitszeit;
				var calc = new HolidayCompensationCalculator(holiday, contract, shiftType);
				
				var ftPlusMaxAz = contract.ContractType.PersoParameter.FtPlusMaxAz;
				// Immer always adjusts. Nie adjusts only when a rule with a regular working time
				// rule exists, and any other setting skips the holiday.
				if (ftPlusMaxAz != ts_DataPersoParameter.ts_FtAufAZ.Immer)
				{
					if (ftPlusMaxAz != ts_DataPersoParameter.ts_FtAufAZ.Nie)
					{
						continue;
					}
					if (calc.HolidayCompensationRule == null ||
					    string.IsNullOrEmpty(calc.HolidayCompensationRule.RegulareWorkingTimeRule))
					{
						continue;
					}
				}

				var wt = calc.GetRegularHolidayWorkingTime(allRegularWTs[i], true);
				//we check if the working time is less than the regular hours
				if (allRegularWTs[i] >= wt)
				{
					// With the average setting on, a variable-day part-time day gets its weekly
					// sum divided by 6, such as 1200 giving 200. With no such period the value
					// stays, and with the setting off it takes the holiday value.
					if (contract.ContractType.PersoParameter.HolidayCompensationRuleSet
						.UseAverageTimeForVariableWorkingDayPartTimeContracts)
					{
						var partTimePeriod = contract.GetPartTimePeriod(Date.FromDateTime(date), true);
						if (partTimePeriod != null)
						{
							if (partTimePeriod.VariableWorkingDays && partTimePeriod.WorkPercent < 100)
							{
								allRegularWTs[i] = partTimePeriod.DayDictionaryOfWorkingTime.Sum(n => n.Value) / 6;
							}
						}
					}
					else
					{
						allRegularWTs[i] = wt;
					}
					continue;
				}

				// When the holiday is worth more than the day's minutes, the latest day with time
				// whose entry is missing, or is neither a holiday nor manual, is set to zero.
				for (int j = 6; j >= 0; j--)
				{
					if (allRegularWTs[j] <= 0)
					{
						continue;
					}

					var entry = entries.FirstOrDefault(n => n.Date == weekPeriod.Start.AddDays(j));
					//if this is the nearest entry with worktime and it is valid for now
					if (entry == null || (entry.Feiertag == null && !entry.RegularWorkingTimeIsManual))
					{
						allRegularWTs[j] = 0;
						break;
					}
				}
			}
		}
	}
}
