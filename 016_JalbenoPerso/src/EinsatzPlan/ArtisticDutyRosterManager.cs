/*
 * Loads cast assignments and absence statuses for a set of persons over a period and merges them
 * into one contract's list of duty days. LoadArtisticCastAndAbsentData fetches casts through
 * GetCast and statuses through GetAbsentData. It turns the casts into CastShift objects through
 * CastService and groups both results per person.
 * MergePersonsDutyRosterEntriesWithCastAndAbsentData then reads those dictionaries for a single
 * contract. Cast shifts pass a cancellation filter and, unless all casts are shown for a primary
 * contract, a production and contract check in FilterCast. Absence days are then added to the
 * resulting list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using DevExpress.Data.Extensions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;

namespace Jalbeno.Perso.EinsatzPlan;
public static partial class ArtisticDutyRosterManager
{
	/// <summary>
	/// Returns a new list limited to the period, so duty entries outside it are dropped. When no
	/// cast shift survives the filters, only the in-period entries are copied back. Otherwise
	/// CreateCastBasedDutyEntries adds entries for the cast days.
	/// </summary>
	private static IList<DutyDay> GetCastShiftFromCast([NotNull] ts_DataContract contract, DatePeriod thisPeriod, [NotNull] IList<DutyDay> dutyEntriesOfPerson,
		IActivityDepartmentInformationService ads, IList<CastShift> castShifts, bool showAllCastsInPrimaryContract)
	{
		// the filter is nessesery because when we cancel a activity the cast is not automatikly cancel
		var castFiltered = castShifts.Where(n => !n.IsCanceled || ads.GetActivityPayLiable(n.Activity, contract.GetContractDepartment(thisPeriod)?.WorkArea.Department) ||
			ads.GetShiftCount(n.Activity, contract.GetContractDepartment(thisPeriod)?.WorkArea.Department) > 0);

		// A set, so a shift yielded twice is kept once under whatever equality CastShift has.
		HashSet<CastShift> castShiftList;

		// For a primary contract with the setting on, only the date check applies and the
		// production and contract checks are skipped.
		if (showAllCastsInPrimaryContract && contract.IsPrimaryContract)
			castShiftList = [.. castFiltered.Where(c => thisPeriod.ContainsDate(c.Activity.Date2))];
		else
		{
			// Der Preformance nach schneller aber Produktion können auch Child sein
			HashSet<ts_DataProduction>? productions = [.. contract.GetAssignedProductions(thisPeriod.ToDate_DateTimePeriod())!.SelectMany(s => s.ProductionParts).Select(p => p.ChildProduction)];
			// An empty production set becomes null, so FilterCast skips the production check and a
			// contract without assigned productions accepts casts from any production.
			if (productions.Count == 0) productions = null;
			castShiftList = [.. castFiltered.Where(c => thisPeriod.ContainsDate(c.Activity.Date2) && FilterCast(contract, c, productions))];
		}
		// add missing dutieentries for all days with shift castings
		if (castShiftList.Count > 0)
			return CreateCastBasedDutyEntries(contract, dutyEntriesOfPerson.Where(n => thisPeriod.ContainsDate(n.Date2)), castShiftList).ToList();
		else
			return [.. dutyEntriesOfPerson.Where(n => thisPeriod.ContainsDate(n.Date2))];
	}

	/// <summary>
	/// Same filtering as GetCastShiftFromCast but on raw casts, and the result is a deferred query.
	/// The department lookups and FilterCast run again each time the caller enumerates it.
	/// </summary>
	public static IEnumerable<ts_DataCast> FilterCastByContract([NotNull] ts_DataContract contract, DatePeriod thisPeriod,
		IActivityDepartmentInformationService ads, IEnumerable<ts_DataCast> castShifts,
		bool showAllCastsInPrimaryContract)
	{
		// the filter is nessesery because when we cancel a activry the cast is not ocancel
		var castFiltered = castShifts.Where(n => !n.IsCanceled || ads.GetActivityPayLiable(n.Activity, contract.GetContractDepartment(thisPeriod)?.WorkArea?.Department) ||
			ads.GetShiftCount(n.Activity, contract.GetContractDepartment(thisPeriod)?.WorkArea?.Department) > 0);

		IEnumerable<ts_DataCast>? castShiftList;

		if (showAllCastsInPrimaryContract && contract.IsPrimaryContract)
			castShiftList = castFiltered.Where(c => thisPeriod.ContainsDate(c.Activity.Date2));
		else
		{
			// Der Preformance nach schneller aber Produktion können auch Child sein
			HashSet<ts_DataProduction>? productions = [.. contract.GetAssignedProductions(thisPeriod.ToDate_DateTimePeriod())!.SelectMany(s => s.ProductionParts).Select(p => p.ChildProduction)];
			if (productions.Count == 0) productions = null;
			// productions is captured by the lambda, so the null-for-empty choice above holds when
			// the query is enumerated later.
			castShiftList = castFiltered.Where(c => thisPeriod.ContainsDate(c.Activity.Date2) && FilterCast(contract, c, productions));
		}

		return castShiftList;
	}

	/// <summary>
	/// A cast passes when its activity's production is in the set, or one of that production's
	/// parts has a child production in the set. Its contract must also match the given contract or
	/// be unset. Example: set {P}, activity production Q with a part whose child is P, cast
	/// ContractId null gives true.
	/// </summary>
	private static bool FilterCast(ts_DataContract contract, ts_DataCast shift, [CanBeNull] HashSet<ts_DataProduction> productions)
	{
		// Der Preformance nach schneller aber Produktion können auch Child sein
		if (productions != null && !productions.Contains(shift.Activity.Production) &&
			!shift.Activity.Production.ProductionParts.Any(p => productions.Contains(p.ChildProduction)))
		{
			return false;
		}

		if (shift.ContractId == contract.ContractId || shift.ContractId == null)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// A possible cast bypasses both checks. Otherwise the shift passes the production check and at
	/// least one of its casts belongs to this contract or has no contract.
	/// </summary>
	private static bool FilterCast(ts_DataContract contract, CastShift shift, [CanBeNull] HashSet<ts_DataProduction>? productions)
	{
		if (shift.IsPossibleCast) return true;

		// Der Preformance nach schneller aber Produktion können auch Child sein
		if (productions != null && !productions.Contains(shift.Activity.Production) &&
			!shift.Activity.Production.ProductionParts.Any(p => productions.Contains(p.ChildProduction)))
		{
			return false;
		}

		return shift.Casts.Any(c => c.ContractId == contract.ContractId ||
			c.ContractId == null);
	}

	/// <summary>
	/// Mutates the given list in place. For each day where a status overlaps the period, a
	/// PersStatusWorkShift is added to that day's entry or to a new DutyDay. Example: status from
	/// the 1st to the 10th with the period from the 5th gives days 5 to 10. Several statuses on one
	/// day add up, and new days are appended at the end rather than in date order.
	/// </summary>
	private static void AddAbsentData(ts_DataContract contract, DatePeriod thisPeriod, [NotNull] IList<DutyDay> dutyEntriesOfPerson, IList<ts_DataPersStatus> status)
	{
		foreach (var item in status)
		{
			DatePeriod statusPeriod = new DatePeriod(item.StartDate, item.EndDate);
			DatePeriod? overlappingPeriod = statusPeriod.GetOverlappingPeriod(thisPeriod);

			if (overlappingPeriod.HasValue)
			{
				foreach (Date date in overlappingPeriod.Value.Days)
				{
					int index = dutyEntriesOfPerson.FindIndex(n => n.Date2 == date);

					if (index == -1)
					{
						var dutyDay = new DutyDay(date, contract, new List<AbsentWorkShift>() { new PersStatusWorkShift(item, date) });
						dutyEntriesOfPerson.Add(dutyDay);
					}
					else
					{
						var dutyDay = dutyEntriesOfPerson[index];
						if (dutyDay.ArtisticAbsentWorkShift == null)
							dutyDay.ArtisticAbsentWorkShift = new List<AbsentWorkShift>() { new PersStatusWorkShift(item, date) };
						else
							dutyDay.ArtisticAbsentWorkShift.Add(new PersStatusWorkShift(item, date));
					}
				}
			}
		}
	}

	/// <summary>
	/// Gather information to contract period
	/// </summary>
	public static (Dictionary<ts_DataPerson, List<CastShift>> castData, Dictionary<ts_DataPerson, List<ts_DataPersStatus>> absentData) LoadArtisticCastAndAbsentData(DatePeriod period,
		IList<ts_DataPerson> persons,
		ArtisticManagerSetting settings, ts_DataUser? userContext = null)
	{
		// Both dictionaries come back null here, so a caller that passes them on to the merge
		// method would fail on TryGetValue.
		if (persons.Count == 0) // Es kommt vor, dass diese 0 ist, z B. wenn GetLeadingDepartment Null ist
		{
			return (null!, null!);
		}

		IList<ts_DataCast>? castShiftDictionary =
			GetCast(period, persons, settings.ShowCanceledActivityCast, settings.PreLoadActivityData, userContext);

		// Absences use the same canceled flag as the casts, with no status type filter and no user
		// context.
		IList<ts_DataPersStatus> absentDictionary = GetAbsentData(period, persons, settings.ShowCanceledActivityCast, null, null);

		// Each person's shifts are ordered by activity start.
		Dictionary<ts_DataPerson, List<CastShift>> castShiftsDictionary = CastService.GetCastShifts(castShiftDictionary).Values
			.GroupBy(n => n.Person).ToDictionary(n => n.Key, n => n.OrderBy(c => c.Activity.Start).ToList());

		Dictionary<ts_DataPerson, List<ts_DataPersStatus>> absentDataDictionary = absentDictionary.GroupBy(n => n.Person).ToDictionary(n => n.Key,
				n => n.ToList());

		return (castShiftsDictionary, absentDataDictionary);
	}

	public static IList<ts_DataPersStatus> GetAbsentData(DatePeriod period,
		IList<ts_DataPerson> persons
		, bool loadCanceled, [CanBeNull] IEnumerable<ts_DataAZTypen>? statusTypFilter = null, ts_DataUser? userContext = null)
	{
		PersStatusFilter filter = new PersStatusFilter
		{
			Period = period.ToDate_DateTimePeriod(),
			Persons = persons,
			PreloadPersons = true,
			WithCanceled = loadCanceled,
			PersAbsenceReasons = statusTypFilter
		};

		return new ts_DataPersStatus_C(ts_evt.aktConnection, filter, userContext);
	}

	/// <summary>
	/// This overload ignores preLoad and does not load activities, roles or plays, unlike the
	/// period overload.
	/// </summary>
	public static IList<ts_DataCast> GetCast(IList<ts_DataActivity> activities, IList<ts_DataPerson> persons,
		bool loadCanceled, ActivityFilter.PreLoading preLoad, ts_DataUser? userContext = null)
	{
		CastFilter filter = new CastFilter
		{
			Activities = activities,
			Persons = persons,
			PreloadActivities = false,
			PreloadRoles = false,
			WithCanceledCast = false,
			WithCanceledActivities = loadCanceled,
			WithCover = true
		};

		return new ts_DataCast_C(ts_evt.aktConnection, filter, userContext);
	}

	public static IList<ts_DataCast> GetCast(DatePeriod period, IList<ts_DataPerson> persons,
		bool loadCanceled, ActivityFilter.PreLoading preLoad, ts_DataUser? userContext = null)
	{
		CastFilter filter = new CastFilter
		{
			Period = period.ToDate_DateTimePeriod(),
			Persons = persons,
			PreloadActivities = false,
			PreloadRoles = false,
			WithCanceledCast = false,
			WithCanceledActivities = loadCanceled,
			WithCover = true,
		};

		ts_DataCast_C casts = new ts_DataCast_C(ts_evt.aktConnection, filter, userContext);

		// RehearsalData is always added to the caller's preload flags.
		preLoad = (ActivityFilter.PreLoading)preLoad.SetFlagg(ActivityFilter.PreLoading.RehearsalData);

		// Related activities, roles with their position infos, and plays with their time flows are
		// loaded before the casts are returned.
		ts_DataActivity_C activities = casts.LoadActivities(preLoad, userContext);
		casts.LoadRoles().LoadRolePositionInfos();
		activities.LoadStuecke().LoadTimeFlows();

		return casts;
	}
	/// <summary>
	/// The cast step runs first, so absences are added to the list it returns. When the person has
	/// no cast data, the caller's own list, including entries outside the period, is mutated by
	/// AddAbsentData and returned.
	/// </summary>
	public static IList<DutyDay> MergePersonsDutyRosterEntriesWithCastAndAbsentData(DatePeriod period, ts_DataContract contract,
		IList<DutyDay> dutyEntriesOfPerson, Dictionary<ts_DataPerson, List<CastShift>> castShiftsDictionary,
		Dictionary<ts_DataPerson, List<ts_DataPersStatus>> absentDataDictionary, IActivityDepartmentInformationService ads, bool showAllCastsInPrimaryContract)
	{
		if (castShiftsDictionary.TryGetValue(contract.Person, out var ctsd))
			dutyEntriesOfPerson = GetCastShiftFromCast(contract, period, dutyEntriesOfPerson, ads, ctsd, showAllCastsInPrimaryContract);

		if (absentDataDictionary.TryGetValue(contract.Person, out var absd))
			AddAbsentData(contract, period, dutyEntriesOfPerson, absd);

		return dutyEntriesOfPerson;
	}
}
