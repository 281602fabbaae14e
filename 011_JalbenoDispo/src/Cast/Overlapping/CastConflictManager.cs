/*
 * Finds and reports cast conflicts: a person cast in overlapping activities, a person cast while
 * absent, and roles that still have no cast. GetWarnings loads cast and absence records for a
 * filter's period, groups them by person and day, and asks the cast service to judge each pair of
 * casts. No-cast rows come from the database command GetNoCastWarnings. SetExcludeWarnings then
 * marks warnings that match stored exclusion records, so ShowExcludeWarnings can hide them.
 * ExcludeCastConflict, IncludeCastConflict and UpdateNoteData create, delete and edit those
 * records, and CastWarning carries one conflict in display form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

using Message = Jalbeno.Framework.Message;

namespace Jalbeno.Dispo.Cast.Overlapping
{
	public class CastConflictManager
	{
		/// <summary>
		/// Judges each pair of casts for overlap; it is the only dependency injected rather than
		/// reached through ts_evt.
		/// </summary>
		[NotNull]
		private readonly ICastService m_castService;

		public CastConflictManager([NotNull] ICastService castService) => m_castService = castService;

		public IEnumerable<CastWarning> GetWarnings(OverlappingCastReportFilter filter)
		{
			// Without a PersonFilter, null is passed to both loaders as the person restriction.
			IList<ts_DataPerson> persons = filter.PersonFilter != null
				? new ts_DataPerson_C(ts_evt.aktConnection, filter.PersonFilter)
				: null;

			// Load all cast for the given period.
			var cast = LoadCast(filter, persons);

			// Cast and absence are loaded right away, but the pairwise comparison below is an
			// iterator and runs only when the caller enumerates the result.
			var absent = LoadAbsence(filter, persons);

			var warnings = GetWarnings(cast, absent, filter.CheckTypes);

			if (filter.CheckNotCast)
			{
				// GetNoCastWarnings runs immediately here, not lazily. Union compares CastWarning
				// by reference because the class defines no equality, so it removes no logically
				// equal warnings.
				warnings = warnings.Union(GetNoCastWarnings());
			}

			return warnings;
		}

		private static IList<ts_DataPersStatus> LoadAbsence(OverlappingCastReportFilter filter, IList<ts_DataPerson> persons)
		{
			IList<ts_DataPersStatus> absent;
			// Absences are queried only for the CheckAbsence flag. Otherwise an empty list keeps
			// the lookup in GetWarnings working with no special case.
			if(filter.CheckTypes.IsFlaggedWith(OverlappingCheckTypes.CheckAbsence))
			{
				absent = new ts_DataPersStatus_C(ts_evt.aktConnection,
					new PersStatusFilter
					{
						Period = filter.Period,
						Persons = persons,
						AvailableStatus = ~AvailableStatus.Available,
					});
			}
			else
			{
				absent = new List<ts_DataPersStatus>(0);
			}

			return absent;
		}

		private static ts_DataCast_C LoadCast(OverlappingCastReportFilter filter, IList<ts_DataPerson> persons)
		{
			var cast = new ts_DataCast_C(ts_evt.aktConnection,
				new CastFilter
				{
					Period = filter.Period,
					Persons = persons,
					Groups = filter.OwnerGroups,
					PreloadActivities = true,
					PreloadPersons = true,
				});
			// Roles are loaded here because the overlap CastWarning constructor reads
			// Role.ShortName and Role.ShortNameOrPosition.
			cast.LoadRoles().LoadRolePositionInfos();
			return cast;
		}

		private IEnumerable<CastWarning> GetWarnings(
			IEnumerable<ts_DataCast> cast,
			IList<ts_DataPersStatus> absent,
			OverlappingCheckTypes checkTypes)
		{
			// A lookup returns an empty sequence for a missing key, so persons with no absence
			// simply get an empty list.
			ILookup<int, ts_DataPersStatus> absencesByPersons = absent.ToLookup(a => a.PersonId);

			foreach (var castByPerson in cast.GroupBy(n => n.PersonId))
			{
				List<ts_DataPersStatus> absenceOfPerson = absencesByPersons[castByPerson.Key].ToList();
				// Overlap warnings for one person are collected here, one per unordered activity
				// pair. The key is (smaller id, larger id), so casts in activities 42 and 17 give
				// (17, 42) whichever side is checked first.
				IDictionary<Tuple<int, int>, CastWarning> castByActivityIds = new Dictionary<Tuple<int, int>, CastWarning>();

				var castByDate = castByPerson.ToLookup(n => n.Activity.Date);

				// The loop body still runs on the enumerating thread, so the non-thread-safe
				// dictionary is not shared. PLINQ does not keep the day order, though, which is
				// why ShowExcludeWarnings sorts afterwards.
				foreach (var castByPersonByDate in castByDate.AsParallel())
				{
					// Higher activity-type categories are checked first. For a conflicting pair,
					// the first cast checked becomes the warning's main Activity, because later
					// duplicates of the key are ignored.
					foreach (var cast2Check in castByPersonByDate.OrderByDescending(n => n.Activity.ActivityType.ActivityTypeCategory))
					{
						// Absence warnings are yielded right away, one per overlapping absence and
						// cast. They are not deduplicated, unlike overlap warnings.
						foreach (var absenceOverlapping in absenceOfPerson.Where(n => n.Period.OverlapsWith(cast2Check.Period)))
						{
							yield return new CastWarning(cast2Check.Activity, absenceOverlapping);
						}

						IEnumerable<ts_DataCast> castOfPerson;
						// Only when the All flag test passes are casts from the previous and next
						// day compared as well. For a cast on day D, days D-1 and D+1 are
						// included, and missing days come back from the lookup as empty groups.
						if (checkTypes.IsFlaggedWith(OverlappingCheckTypes.All))
						{
							DateTime key = castByPersonByDate.Key;

							var nextDayCast = castByDate[key.AddDays(1)];
							var previousDayCast = castByDate[key.AddDays(-1)];

							castOfPerson = castByPersonByDate.Union(previousDayCast).Union(nextDayCast);
						}
						else
						{
							castOfPerson = castByPersonByDate;
						}

						foreach (var otherCast in castOfPerson)
						{
							// The check types are passed through as checkRestPeriods. A null
							// result means the service found no conflict for this pair.
							var overlapping = m_castService.CheckCastOverlapping(cast2Check, otherCast, isWarning: true, checkSameActivity: false,
								checkRestPeriods: checkTypes);
							if(overlapping != null)
							{
								Tuple<int, int> activityIds = Tuple.Create(Math.Min(cast2Check.ActivityId, otherCast.ActivityId), Math.Max(cast2Check.ActivityId, otherCast.ActivityId));
								if (!castByActivityIds.ContainsKey(activityIds))
								{
									castByActivityIds.Add(activityIds, new CastWarning(cast2Check, otherCast)
									{
										OverlappingDescription = overlapping.Value.Description
									});
								}
							}
						}
					}
				}

				// A person's overlap warnings are emitted only after all their days are processed,
				// so they follow that person's absence warnings.
				foreach (var activityId in castByActivityIds)
				{
					yield return activityId.Value;
				}
			}
		}

		/// <summary>
		/// Sets the exclude warnings.
		/// </summary>
		/// <param name="warnings">The warnings.</param>
		public void SetExcludeWarnings(IList<CastWarning> warnings)
		{
			// All exclusion records for the warnings' activity ids are loaded in one query and
			// grouped by ActivityId1, which corresponds to the warning's own ActivityId.
			ILookup<int, ts_DataCastConflictsExclude> excludes = new ts_DataCastConflictsExclude_C(ts_evt.aktConnection,
				warnings.Select(n => n.ActivityId).JoinIdString(n => n, -1))
				.ToLookup(n => n.ActivityId1);

			foreach (CastWarning w in warnings)
			{
				List<ts_DataCastConflictsExclude> sameWarnings = excludes[w.ActivityId].ToList();
				if (sameWarnings.Count > 0)
				{
					// && binds tighter than ||, so this is three alternatives, one per conflict
					// type. Person is read only in the Absence and Overlapping branches, which
					// matters because no-cast warnings have no Person.
					ts_DataCastConflictsExclude warning = sameWarnings.FirstOrDefault(e =>
						(w.ConflictType == CastWarning.CastConflictType.NoCast && e.RoleId == w.RoleId)
						||
						w.ConflictType == CastWarning.CastConflictType.Absence
						&& e.AbsencePersonStatusId == w.AbsencePersonStatusId
						&& e.PersonId == w.Person.PersonId
						||
						w.ConflictType == CastWarning.CastConflictType.Overlapping
						&& e.ActivityId2 == w.OverlappingActivity.ActivityId
						&& e.PersonId == w.Person.PersonId);

					if (warning != null)
					{
						// Storing the record id and note lets UpdateNoteData and
						// IncludeCastConflict find the exclusion record later.
						w.IsExcluded = true;
						w.CastConflictExcludeId = warning.CastConflictExcludeID;
						w.Note = warning.Note;
					}
				}
			}
		}

		/// <summary>
		/// Shows the exclude warnings.
		/// </summary>
		/// <param name="withExcludeWarnings">if set to <c>true</c> [with exclude warnings].</param>
		/// <returns></returns>
		public IList<CastWarning> ShowExcludeWarnings(bool withExcludeWarnings)
		{
			// The report covers today through the end of ts_DateTime.BaseDatePeriod. It checks
			// absence and overlapping, with no person restriction.
			OverlappingCastReportFilter filter = new OverlappingCastReportFilter(
				new Zeitraum(DateTime.Today,
					ts_DateTime.BaseDatePeriod.End),
				null, OverlappingCheckTypes.CheckAbsence | OverlappingCheckTypes.CheckOverlapping);
			// Only owner groups of the Cast or Vacation module are included.
			filter.OwnerGroups =
				ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>()
					.Where(n => n.Modul.EqualsAny(ts_Module.Cast, ts_Module.Vacation)).ToList();
			filter.CheckNotCast = true;

			// ToList materialises the lazy warnings. SetExcludeWarnings changes these instances,
			// and enumerating GetWarnings again would create fresh objects without IsExcluded.
			IList<CastWarning> conflicts = GetWarnings(filter)
				.OrderBy(n => n.ActivityStartTime)
				.ToList();
			SetExcludeWarnings(conflicts);

			if (withExcludeWarnings)
			{
				return conflicts.OrderBy(n => n.ActivityDate).ThenBy(n => n.ActivityStartTime).ToList();
			}

			return conflicts
				.Where(n => !n.IsExcluded)
				.OrderBy(n => n.ActivityDate)
				.ThenBy(n => n.ActivityStartTime).ToList();
		}

		/// <summary>
		/// Includes the cast conflict.
		/// </summary>
		/// <param name="cce">The cce.</param>
		public void IncludeCastConflict(CastConflictExclude cce)
		{
			// An exclusion is lifted by deleting its record. An unknown id is ignored without
			// error.
			var data = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCastConflictsExclude_C, ts_DataCastConflictsExclude>(cce.CastConflictExcludeId);

			if (data == null)
			{
				return;
			}

			data.Delete();
		}

		/// <summary>
		/// Updates the note data.
		/// </summary>
		/// <param name="cw">The cw.</param>
		public void UpdateNoteData(CastWarning cw)
		{
			var data = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCastConflictsExclude_C, ts_DataCastConflictsExclude>(cw.CastConflictExcludeId);

			// Data does not exists, return
			if (data == null)
			{
				return;
			}

			data.Note = cw.Note;
			data.Save();
		}

		/// <summary>
		/// Excludes the cast conflict.
		/// </summary>
		/// <param name="cce">The cce.</param>
		public void ExcludeCastConflict(CastConflictExclude cce)
		{
			// A new record is obtained from the data cache, filled from the request and saved at
			// once.
			var data = ts_evt.DataCache.GetDataNew<ts_DataCastConflictsExclude_C, ts_DataCastConflictsExclude>();

			FillWarningData(cce, data).Save();
		}

		private ts_DataCastConflictsExclude FillWarningData(CastConflictExclude cce, ts_DataCastConflictsExclude cceData)
		{
			cceData.ActivityId1 = cce.ActivityId1;
			cceData.ActivityId2 = cce.ActivityId2;
			cceData.PersonId = cce.PersonId;
			cceData.ConflictType = (int)cce.ConflictType;
			cceData.RoleId = cce.RoleId;
			cceData.AbsencePersonStatusId = cce.AbsencePersonStatusId;
			cceData.Note = cce.Note;

			return cceData;
		}

		public IList<CastWarning> GetNoCastWarnings()
		{
			string sql = "GetNoCastWarnings";

			// Each row gives activity id, role id and role name. A null name becomes an empty
			// string.
			var r = ts_evt.aktConnection.ExecuteReaderToList(sql,
				(IDataRecord record) => Tuple.Create(record.GetInt32(0), record.GetInt32(1),
					record.IsDBNull(2) ? string.Empty : record.GetString(2)));

			// All referenced activities are loaded in one query. Rows whose activity is not found
			// are skipped below.
			ts_DataActivity_C activitys = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(
				r.JoinIdString(n => n.Item1, -1))
			{
				Preload = ActivityFilter.PreLoading.PublicRoles
			});
			IList<CastWarning> warnings = new List<CastWarning>();
			foreach (var rr in r)
			{
				CastWarning warning;
				if (activitys.PrimaryKeyDataDictionary.TryGetValue(rr.Item1, out var value))
				{
					warning = new CastWarning(value, rr.Item2)
					{
						OverlappingText = $"'{rr.Item3}' ist noch nicht Besetzt!",
						ActivityRoleName = rr.Item3
					};
				}
				else
				{
					continue;
				}

				warnings.Add(warning);
			}

			return warnings;
		}
	}

	/// <summary>
	/// The constructor used fixes ConflictType and decides which properties are filled. Only
	/// overlap warnings have OverlappingActivity, only no-cast warnings have RoleId and lack
	/// Person, and only absence warnings have AbsencePersonStatusId.
	/// </summary>
	public class CastWarning
	{
		public enum CastConflictType
		{
			Overlapping = 1,
			Absence = 2,
			NoCast = 3
		}

		public CastWarning(ts_DataActivity activity, ts_DataPersStatus absenceOverlapping)
		{
			this.Activity = activity;
			this.Person = absenceOverlapping.Person;
			this.AbsencePersonStatusId = absenceOverlapping.PersonStatusId;
			// The German description names the absence status type. Time bounds are appended below
			// only when they fall on the activity's Date2.
			this.OverlappingDescription = "Überschneidet sich mit " + absenceOverlapping.StatusTyp.Name;

			// For example, an absence starting on the activity's Date2 with a start time of 14:00
			// adds " ab 14:00". A start date without a time adds nothing.
			if (absenceOverlapping.StartDate == activity.Date2)
			{
				if (absenceOverlapping.StartTime != null)
				{
					OverlappingStartTime = absenceOverlapping.Start;
					OverlappingDescription += " ab " + OverlappingStartTime.Value.ToShortTimeString();
				}
			}

			if (absenceOverlapping.EndDate == activity.Date2)
			{
				if (absenceOverlapping.EndTime != null)
				{
					OverlappingEndTime = absenceOverlapping.End;
					OverlappingDescription += " bis " + OverlappingEndTime.Value.ToShortTimeString();
				}
			}

			OverlappingText = absenceOverlapping.StatusTyp.Name;
			ConflictType = CastConflictType.Absence;
		}

		public CastWarning(ts_DataCast cast, ts_DataCast overlappingCast)
		{
			Activity = cast.Activity;
			Person = cast.Person;
			ActivityRoleName = cast.Role.ShortName;
			OverlappingActivity = overlappingCast.Activity;
			OverlappingDate = overlappingCast.Activity.Date;
			OverlappingStartTime = overlappingCast.Activity.StartTime;
			OverlappingEndTime = overlappingCast.Activity.EndTime;
			OverlappingStageName = overlappingCast.Activity.Stage.Name;
			OverlappingRoleShortName = overlappingCast.Role.ShortNameOrPosition;
			OverlappingText = $"{overlappingCast.Activity}, {overlappingCast.Role.ShortNameOrPosition}";
			ConflictType = CastConflictType.Overlapping;
		}

		public CastWarning(ts_DataActivity activity, int roleId)
		{
			Activity = activity;
			RoleId = roleId;
			ConflictType = CastConflictType.NoCast;
		}

		public string ActivityText
		{
			get
			{
				if (Activity == null)
				{
					return ActivityDate.ToShortDateString()
						.AddWithSpace(ActivityStartTime.ToShortTimeString())
						.AddWithSpace(ActivityTypeName)
						.AddWithSpace(ActivityTitle)
						.AddWithSpace(ActivityRoleName)
						.AddWithBrackets(ActivityStageName);
				}

				return Activity.ToString();
			}
		}

		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>The note.</value>
		public string Note { get; set; }

		public int CastConflictExcludeId { get; set; }
		public CastConflictType ConflictType { get; }
		public ts_DataActivity Activity { get; }
		public int ActivityId => Activity.ActivityId;
		public int? RoleId { get; }
		public bool IsPublic => Activity.ActivityType.IsPublic;
		public DateTime ActivityDate => Activity.Date;
		public DateTime ActivityStartTime => Activity.Start;
		public DateTime ActivityEndTime => Activity.End;

		public string ConflictTypeText
		{
			get
			{
				switch (ConflictType)
				{
					case CastConflictType.Overlapping:
						return "Besetzungsüberschneidung";
					case CastConflictType.Absence:
						return "Abwesenheitsüberschneidung";
					case CastConflictType.NoCast:
						return "Fehlende Besetzung";
				}

				// This is reachable only for a ConflictType value outside the three defined
				// members.
				throw new ArgumentOutOfRangeException();
			}
		}

		public string ActivityTitle => Activity.Production.Title;
		public string ActivityStageName => Activity.Stage.Name;
		public string ActivityTypeName => Activity.ActivityType.Name;
		public string ActivityRoleName { get; set; }
		public ts_DataPerson Person { get; }
		public int? AbsencePersonStatusId { get; }

		[CanBeNull]
		public ts_DataActivity OverlappingActivity { get; }

		public string OverlappingText { get; set; }
		public string OverlappingDescription { get; set; }
		public string OverlappingRoleShortName { get; set; }
		public DateTime OverlappingDate { get; }
		public DateTime? OverlappingStartTime { get; }
		public DateTime? OverlappingEndTime { get; }
		public string OverlappingStageName { get; }

		public  bool IsExcluded { get; set; }
		/// <summary>
		/// Warnings are computed, not stored, so these members report no changes and return false
		/// for Delete and Save. Exclusions are persisted through CastConflictManager instead.
		/// </summary>
		public  bool IsNew => false;
		public  bool IsDirty => false;

		public  bool Delete()
		{
			return false;
		}

		public  void RejectChanges()
		{
		}

		public  bool Save(out string message)
		{
			message = string.Empty;
			return false;
		}

		public override string ToString()
		{
			return ConflictType.ToString().AddWithSpace(Activity.ToString()).AddWithBrackets(Activity.ActivityId.ToString());
		}
	}

	/// <summary>
	/// Period, PersonFilter and CheckTypes are fixed at construction. OwnerGroups and CheckNotCast
	/// are set afterwards, as ShowExcludeWarnings does.
	/// </summary>
	public class OverlappingCastReportFilter
	{
		public OverlappingCastReportFilter(Zeitraum period, PersonFilter personFilter, OverlappingCheckTypes checkTypes)
		{
			Period = period;
			PersonFilter = personFilter;
			CheckTypes = checkTypes;
		}

		public Zeitraum Period { get; private set; }
		public PersonFilter PersonFilter { get; private set; }
		public OverlappingCheckTypes CheckTypes { get; private set; }
		public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }
		public bool CheckNotCast { get; set; }
	}
}
