/*
 * Builds the cast listing text for a production over a period. The period comes from the
 * "ActivityFilter" entry of the settings dictionary. Activities of the production are loaded for
 * that period and narrowed by the activity settings. They then seed a cast query, whose results
 * are filtered, grouped by role and, inside each role, by person. Both levels are ordered, then
 * role headers, person texts and optional dates are joined with the configured separators.
 * FilterByCastRoleProduction is read during filtering, so it must be set before GetValue runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	internal class ProductionCastConverterField : ConverterFieldBase<ts_DataProduction>
	{
		public override string Name
		{
			get { return "ActivityCast"; }
		}

		public override Type SettingsType
		{
			get { return typeof (ProductionCastConverterFieldSettings); }
		}

		public override string GetValue([CanBeNull] ts_DataProduction data, IConverterFieldSetting parameter,
		                                [CanBeNull] IDictionary<string, object> settingsDictionary)
		{
			// Passing no parent production means activities are not limited to a parent, and
			// parent-child inclusion depends only on IncludeAllMultipartProductionParts.
			return GetValue(data, parameter, settingsDictionary, null);
		}

		public string GetValue([CanBeNull] ts_DataProduction data, IConverterFieldSetting parameter,
		                      [CanBeNull] IDictionary<string, object> settingsDictionary,
		                      [CanBeNull] ts_DataProduction parentProduction)
		{
			if (data == null)
				return string.Empty;

			// A parameter that is not already the specific settings type is cast to
			// FieldConverterParameters and wrapped; any other parameter type makes the cast throw
			// InvalidCastException.
			var ft = parameter as ProductionCastConverterFieldSettings ?? new ProductionCastConverterFieldSettings((FieldConverterParameters)parameter);

			object filter;
			// Without the period from this entry there is nothing to query, so a missing
			// dictionary or entry yields an empty string rather than a listing.
			if (settingsDictionary == null || !settingsDictionary.TryGetValue("ActivityFilter", out filter))
				return string.Empty;
			var period = ((ActivityFilter)filter).Period;

			var xmlSettings = ft.XmlSettings;

			var activityFilter = new ActivityFilter(period) {Production = data};
			// Parent-child productions are queried whenever a parent is given; FilterActivities
			// then narrows to the parent unless all multipart parts are wanted.
			activityFilter.IncludeParentChildProductions = parentProduction != null ||
			                                              xmlSettings.IncludeAllMultipartProductionParts;

			IEnumerable<ts_DataActivity> activities = new ts_DataActivity_C(ts_evt.aktConnection,
			                                                                activityFilter);
			activities = FilterActivities(activities, xmlSettings, parentProduction);

			var castFilter = new CastFilter(activities);
			if (xmlSettings.GroupIds != null && xmlSettings.GroupIds.Count > 0)
				castFilter.Groups = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(xmlSettings.GroupIds);
			if (xmlSettings.TaskAreaIds != null && xmlSettings.TaskAreaIds.Count > 0)
				castFilter.RoleType = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataRoleType_C, ts_DataRoleType>(xmlSettings.TaskAreaIds);
			// This runs after the TaskAreaIds branch, so when both lists are set, the role types
			// from RoleGroups replace those from TaskAreaIds.
			if (xmlSettings.RoleGroups != null && xmlSettings.RoleGroups.Count > 0)
				castFilter.RoleType = ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>().Where(n => xmlSettings.RoleGroups.Contains(n.RoleTypeCategoryId));
			
			IEnumerable<ts_DataCast> cast = new ts_DataCast_C(ts_evt.aktConnection,
			                                                  castFilter);
			cast = FilterCast(data, cast, xmlSettings);
			var roleGroups = cast.GroupBy(c => c.Role);

			var groups = GetOrderedRoleGroups(roleGroups, xmlSettings);

			var roleValue = string.Empty;

			foreach (var roleGroup in groups)
			{
				var personGroups = roleGroup.GroupBy(p => p.Person);

				var rc = new RoleConverter(roleGroup.Key);
				rc.MoveNext();

				string roleHeader = rc.EvaluateString(xmlSettings.RoleFormat);

				var orderedPersonGroups =
					GetOrderedPersonGroups(personGroups, xmlSettings).ToList();

				// Tracks the first person in the ordered list so GetDatesString can leave out
				// dates for the top entry under PerformanceCount sorting.
				var isFirst = true;
				var personValue = string.Empty;
				foreach (var personGroup in orderedPersonGroups)
				{
					//add person

					var pc = new ContactConverter(personGroup.Key);
					pc.MoveNext();

					string personValueSingle = pc.EvaluateString(xmlSettings.PersonFormat);
					//add dates
					string dateValueSingle = GetDatesString(ft, personGroup, orderedPersonGroups, isFirst);
					
					personValueSingle = personValueSingle.Add(dateValueSingle, xmlSettings.PersonDatesSeperator);

					isFirst = false;

					//add person
					personValue = personValue.Add(personValueSingle, xmlSettings.PersonPersonSeperator);
				}
				// The person texts follow the header without a separator.
				roleHeader = roleHeader.Add(personValue);

				//add role
				roleValue = roleValue.Add(roleHeader, xmlSettings.RoleSeperator);
			}

			return roleValue;
		}

		private static string GetDatesString(ProductionCastConverterFieldSettings ft,
		                                     IGrouping<ts_DataPerson, ts_DataCast> personGroup,
		                                     List<IGrouping<ts_DataPerson, ts_DataCast>> orderedPersonGroups,
		                                     bool isFirst)
		{
			if (ft.XmlSettings.IssueDates == IssueDates.Never)
				return string.Empty;

			// && binds tighter than ||, so dates appear when IssueDates is Always, or when the
			// role has more than one person and this is not the leading person under
			// PerformanceCount sorting. Example with three people and PerformanceCount: the first
			// gets no dates, the second and third do. With one person, dates appear only for
			// Always.
			if (ft.XmlSettings.IssueDates == IssueDates.Always ||
				orderedPersonGroups.Count > 1 &&
				(!isFirst || ft.XmlSettings.PersonInRoleSort != PersonInRoleSort.PerformanceCount))
			{
				return
					personGroup.Select(c => c.Activity.Date)
						.DateListToString(", ", ", ", null, ft.XmlSettings.DayFormat, ft.XmlSettings.MonthFormat);
			}
			return string.Empty;
		}

		private IEnumerable<IGrouping<ts_DataRole, ts_DataCast>> GetOrderedRoleGroups(
			IEnumerable<IGrouping<ts_DataRole, ts_DataCast>> groups, ProductionCastConverterFieldInnerSettings xmlSettings)
		{
			// With no configured sortings, roles fall back to their position value.
			if (xmlSettings.Sortings.Count == 0)
				return groups.OrderBy(GetOrderFunc(ConverterFieldSettings.Sort.RoleSort));

			// The first sorting is the primary key and each later one only breaks ties, so the
			// order of the Sortings list decides precedence.
			var orderedGroups = groups.OrderBy(GetOrderFunc(xmlSettings.Sortings[0]));
			for (var i = 1; i < xmlSettings.Sortings.Count; i++)
			{
				var sorting = xmlSettings.Sortings[i];
				orderedGroups = orderedGroups.ThenBy(GetOrderFunc(sorting));
			}
			return orderedGroups;
		}

		/// <summary>
		/// The key is typed dynamic so sort keys of different types (int, string, bool, nullable
		/// minutes) share one signature; the comparison is resolved at run time. Groups produced by
		/// GroupBy hold at least one entry, so First always has an element here.
		/// </summary>
		private static Func<IGrouping<ts_DataRole, ts_DataCast>, dynamic> GetOrderFunc(ConverterFieldSettings.Sort sorting)
		{
			switch (sorting)
			{
				case ConverterFieldSettings.Sort.Lepo:
					return a => a.Key.Leporello;
				case ConverterFieldSettings.Sort.PersonName:
					return a => a.Any() ? a.First().Person.KeyName : string.Empty;
				case ConverterFieldSettings.Sort.Placard:
					return a => a.Key.Plakat;
				case ConverterFieldSettings.Sort.RoleName:
					return a => a.Key.Name;
				case ConverterFieldSettings.Sort.RoleSort:
					return a => a.Key.Pos;
				case ConverterFieldSettings.Sort.Creation:
					return a => a.First().CastId;
				case ConverterFieldSettings.Sort.CastSort:
					return a => a.First().CastOrderIndex;
				case ConverterFieldSettings.Sort.Rang:
					return a => a.First().IsCover;
				case ConverterFieldSettings.Sort.SetupTime:
					// Uses the earliest mask time plus offset in the group. Entries without a mask
					// time give null, which Min skips. For example, entries of 30+10 and null give
					// 40. If all entries are null, the key is null.
					return a => a.Min(n =>
					                         {
					                         	var maskTime = n.StartMaskTimeMinutes;
					                         	var offsetTime = n.StartOffsetMinutes;
					                         	return maskTime != null ? maskTime + offsetTime : null;
					                         });
				case ConverterFieldSettings.Sort.StartTime:
					return a => a.Min(n => n.StartOffsetMinutes);
				case ConverterFieldSettings.Sort.Sex:
					return a => SortByGender(a);

				default:
					return a => a;
			}
		}

		/// <summary>
		/// An empty group ranks as 2; otherwise the ranking of the first entry's person from
		/// ts_DataSalutation is used.
		/// </summary>
		private static int SortByGender(IGrouping<ts_DataRole, ts_DataCast> a)
		{
			var cast = a.FirstOrDefault();
			if (cast == null)
				return 2;

			return ts_DataSalutation.SortByGender(cast.Person);
		}

		private IEnumerable<IGrouping<ts_DataPerson, ts_DataCast>> GetOrderedPersonGroups(
			IEnumerable<IGrouping<ts_DataPerson, ts_DataCast>> personGroups, ProductionCastConverterFieldInnerSettings xmlSettings)
		{
			switch (xmlSettings.PersonInRoleSort)
			{
					
				case PersonInRoleSort.FirstPerformance:
					// Uses the date of the group's first cast entry as it came from the query.
					return personGroups.OrderBy(p => p.First().Activity.Date);
				case PersonInRoleSort.PerformanceCount:
					// Most appearances first; OrderByDescending is stable, so ties keep their
					// incoming order.
					return personGroups.OrderByDescending(p => p.Count());
				case PersonInRoleSort.Name:
					return personGroups.OrderBy(p => p.Key.LastName);
				default:
					return personGroups;
			}
		}

		private IEnumerable<ts_DataCast> FilterCast(ts_DataProduction production, IEnumerable<ts_DataCast> cast,
		                                                   ProductionCastConverterFieldInnerSettings settings)
		{
			// Entries without a role are dropped first, because every later filter and the
			// grouping read Role.
			cast = cast.Where(d => d.Role != null);

			if (FilterByCastRoleProduction)
			{
				cast = cast.Where(d => d.Role.Production == production);
			}

			if (settings.StarRoleFilter != null)
			{
				cast = cast.Where(d => d.Role.IsStarRole == settings.StarRoleFilter);
			}

			if (settings.HasSetupTimeFilter != null)
			{
				// True keeps only entries that have a mask time, and false keeps only those
				// without one.
				cast = cast.Where(d => (d.StartMaskTimeMinutes != null) == settings.HasSetupTimeFilter);
			}

			if (settings.SexFilter != PersonFilter.Sex.NoMatter)
			{
				cast = cast.Where(
					r =>
					PersonFilter.IsSexSalutationType(settings.SexFilter,
					                                 r.Person));
			}

			//has placard
			if (settings.SortFilter == ConverterFieldSettings.CastFieldFilter.Placard)
			{
				// The Placard filter keeps only roles marked Publish.
				cast = cast.Where(c => c.Role.Publish);
			}

			//published by leporello
			if (settings.SortFilter == ConverterFieldSettings.CastFieldFilter.Lepo)
			{
				// The Lepo filter keeps only roles with PublishByLeporello set.
				cast = cast.Where(c => c.Role.PublishByLeporello);
			}

			return cast;
		}

		private IEnumerable<ts_DataActivity> FilterActivities(IEnumerable<ts_DataActivity> activities, ProductionCastConverterFieldInnerSettings settings,
		                                                      [CanBeNull] ts_DataProduction parentProduction)
		{
			// With a parent given, only the parent's own activities remain unless all multipart
			// parts are requested.
			if (parentProduction != null && !settings.IncludeAllMultipartProductionParts)
			{
				activities = activities.Where(a => a.Production == parentProduction);
			}
			// Each non-empty list adds one more condition that all must pass; empty lists do not
			// restrict.
			if (settings.ActivityTypeCategories.Count > 0)
			{
				activities = activities.Where(act => settings.ActivityTypeCategories.Contains(act.ActivityType.ActivityTypeCategory));
			}

			if (settings.Categories.Count > 0)
			{
				activities = activities.Where(act => settings.Categories.Contains(act.ActivityType.Category));
			}
			if (settings.ActivityTypes.Count > 0)
			{
				activities = activities.Where(act => settings.ActivityTypes.Contains(act.ActivityType.ActivityTypeId));
			}
			return activities;
		}

		public override string Description
		{
			get { return Jalbeno.Core.Properties.Resources.ProductionCastConverterField_Description; }
		}

		/// <summary>
		/// When true, FilterCast keeps only cast entries whose role belongs to the production being
		/// converted.
		/// </summary>
		public bool FilterByCastRoleProduction { get; set; }
	}
}
