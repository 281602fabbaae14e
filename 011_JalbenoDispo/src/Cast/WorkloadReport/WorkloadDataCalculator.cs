/*
 * Computes one person's monthly workload from duty-plan days. Calculate checks that the month is
 * valid, sums the services counted on cast days, and counts absent days. It then reduces the
 * contract's monthly service limit for absent days and for days outside the contract. From that
 * reduced limit it derives the workload ratio and the over-service left after the unpaid
 * allowance. Both PreLoadData and the CastFormulaTools built in each Calculate use the same
 * department service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast.WorkloadReport
{
	public struct WorkloadData
	{
		public double ServiceLimit { get; set; }
		public double AdjustedServiceLimit { get; set; }
		public double TotalServices { get; set; }
		public double Workload { get; set; }
		public double OverService { get; set; }
	}

	public class WorkloadDataCalculator
	{
		private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;

		public WorkloadDataCalculator(IActivityDepartmentInformationService activityDepartmentInformationService)
		{
			m_activityDepartmentInformationService = activityDepartmentInformationService;
		}

		/// <summary>
		/// By calling this before Calculate, we guarantee that some data is already pre-calculated and can be reused to run all dispo calculations.
		/// </summary>
		public void PreLoadData([NotNull] IList<ts_DataActivity> activities)
		{
			m_activityDepartmentInformationService.FillData(activities);
		}

		public WorkloadData? Calculate(
			[CanBeNull] OverServiceFormulaSettings settings,
			ts_DataContract contract,
			IEnumerable<IDataDienstplanEintrag> duties,
			Zeitraum period)
		{
			// Returns null, not a zero result, when there are no settings, when no main work area
			// touches the period, or when the monthly limit is 0.
			if (settings == null)
			{
				return null;
			}

			if (!contract
				.ContracralviVia.Any(n => n.IsMainWorkArea && n.WorkAreaPeriod.OverlapsWith(period, PeriodComparisonType.AnyDays)))
			{
				return null;
			}

			// The period must span exactly one calendar month, from its first to its last day.
			if (period.Start.GetYearMonth() != period.End.GetYearMonth() || period.Start.Day != 1 || period.End.Day != DateTime.DaysInMonth(period.End.Year, period.Start.Month))
			{
				throw new ArgumentOutOfRangeException(nameof(period), "period should be one month");
			}

			var serviceLimit = contract.GetDebitServicesCountPerMonthByDate(Date.FromDateTime(period.Start.Date));
			if (serviceLimit == 0)
			{
				return null;
			}

			// settings must be a CastShiftFormulaSettings, because the cast is unconditional.
			var castFormulaTools = new CastFormulaTools(m_activityDepartmentInformationService)
			{
				CountType = ((CastShiftFormulaSettings)settings).CountType,
				Department = contract.GetContractDepartment(period)?.WorkArea.Department
			};

			double totalServices = 0;
			var daysAbsent = 0;


			foreach (IDataDienstplanEintrag dutyDay in duties)
			{
				if (dutyDay == null || !period.ContainsDate(dutyDay.Date))
				{
					continue;
				}

				totalServices += CalculateCastShift(castFormulaTools, dutyDay, out bool castFound);
				// A day counts as absent only when it has no cast and has at least one non-deleted
				// absence shift; a day with a cast never counts as absent.
				if (!castFound && dutyDay.ArtisticAbsentWorkShift != null)
				{
					if (dutyDay.ArtisticAbsentWorkShift.Any(s => s.AppStatus != eAppStatus.Delete))
					{
						daysAbsent++;
					}
				}
			}

			totalServices = Math.Round(totalServices, 2, MidpointRounding.AwayFromZero);
			var daysInMonth = DateTime.DaysInMonth(period.Start.Year, period.Start.Month);

			int daysOutOfContract = 0;

			// Days outside the contract count only when the contract starts or ends inside the
			// month. For example, a 20-day overlap in a 30-day month leaves 10 days.
			if (period.ContainsDate(contract.StartOrStartBaseDate) || period.ContainsDate(contract.EndOrEndBaseDate))
			{
				Zeitraum? p = period.GetOverlappingPeriod(contract.Period);
				if (p != null)
				{
					daysOutOfContract = daysInMonth - p.Value.NumDays;
				}
			}

			var adjustedServiceLimit = GetAdjustedServiceLimit(serviceLimit, daysInMonth, daysAbsent, daysOutOfContract); // calculate modified service limit if, e.g. the employee had absence days
			var overService = GetOverService(settings.UnpaidOverServiceRules, adjustedServiceLimit, totalServices);
			var workload = GetWorkload(adjustedServiceLimit, totalServices);

			return new WorkloadData
			{
				TotalServices = totalServices,
				ServiceLimit = serviceLimit,
				AdjustedServiceLimit = adjustedServiceLimit,
				OverService = overService,
				Workload = workload,
			};
		}

		private static double GetWorkload(double adjustedServiceLimit, double totalServices)
		{
			if (adjustedServiceLimit != 0)
			{
				// Example: 22 services over an adjusted limit of 18 give 1.2222.
				return Math.Round(totalServices / adjustedServiceLimit, 4, MidpointRounding.AwayFromZero);
			}
			return 0;
		}

		private static double GetAdjustedServiceLimit(double serviceLimit, int daysInMonth, int daysAbsent, int daysNoContract)
		{
			if (daysAbsent == 0 && daysNoContract == 0)
				return serviceLimit;
			// The limit is scaled by the share of usable days and rounded to a whole number.
			// Example: limit 16, 30 days, 4 absent gives 16 × 26 / 30 = 13.87, which becomes 14.
			return Math.Round((serviceLimit * (daysInMonth - daysAbsent - daysNoContract)) / daysInMonth, MidpointRounding.AwayFromZero);
		}

		private static double GetOverService(
			[CanBeNull] List<UnpaidOverServiceRule> offsetRules,
			double adjustedServiceLimit,
			double totalServices)
		{
			double fromDb = 0;
			if (offsetRules != null && offsetRules.Count > 0)
			{
				foreach (UnpaidOverServiceRule offsetRule in offsetRules)
				{
					// The first rule that matches the adjusted limit supplies the unpaid
					// allowance, so rule order matters. Example: 22 services, limit 18 and
					// allowance 2 give 2; results below 0 become 0.
					if (offsetRule.PerformComparison(adjustedServiceLimit))
					{
						fromDb = offsetRule.UnpaidOverServices;
						break;
					}
				}
			}

			return Math.Max(totalServices - adjustedServiceLimit - fromDb, 0d);
		}

		/// <summary>
		/// This method calculate cast shifts that are designed to count as services for the workload report (e.g "Teledienst","Vorstellung")
		/// </summary>
		private static double CalculateCastShift(CastFormulaTools castFormulaTools, IDataDienstplanEintrag dutyDay, out bool castFound)
		{
			castFound = false;
			if (dutyDay.CastShift != null)
			{
				List<ts_DataCast> casts = dutyDay.GetCastShifts().SelectMany(s => s.Casts).ToList();
				if (casts.Count > 0)
				{
					castFound = true;
					return castFormulaTools.Count(casts);
				}
			}
			return 0;
		}
	}
}
