/*
 * Builds the text for a field that lists the people cast in a production's roles, narrowed by role
 * type and role category. GetValue first resolves role type IDs, category IDs and understudy
 * position bounds from either a LeadingTeamConverterFieldSetting or a FieldConverterParameters
 * object. GetLeadingTeamData then loads the matching basic cast entries, FilterBasicCast narrows
 * and sorts them, and a formatter picked by GetValueFunction turns the list into a string. The two
 * setting types take separate paths through filtering and formatting. The XML-backed setting
 * supports sortings and one or two levels of grouping, while the parameter dictionary supports a
 * count-only mode and a plain format with a separator. The period and the understudy and basic
 * cast switches are fixed at construction and shared by every call.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

#endregion

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Instance state holds only construction-time switches plus FilterByRoleProduction, so every
	/// per-call filter comes from the setting passed to GetValue.
	/// </summary>
	public class LeadingTeamConverterField : ConverterFieldBase<ts_DataProduction>
	{
		/// <summary>
		/// Period used to look up the season whose basic cast entries are loaded.
		/// </summary>
		private readonly Zeitraum m_period;
		/// <summary>
		/// When false, entries whose UnderstudyPosition is above DispoTools.FirstStudyCastRank are
		/// dropped before the list is built.
		/// </summary>
		private readonly bool m_withUnderStudy;

		/// <summary>
		/// When false, entries at or below DispoTools.FirstStudyCastRank are dropped; if both
		/// switches are false no entry passes, so only placeholder rows with a null person remain.
		/// </summary>
		private readonly bool m_withBasicCast;

		public LeadingTeamConverterField(Zeitraum period, bool withUnderStudy, bool withBasicCast, string name)
		{
			m_period = period;
			m_withUnderStudy = withUnderStudy;
			m_withBasicCast = withBasicCast;

			Name = name;
		}

		public override string Name { get; }

		public override string Description => string.Empty;

		/// <summary>
		/// Only this setting type enables sortings and grouping; FieldConverterParameters takes the
		/// simpler dictionary path.
		/// </summary>
		public override Type SettingsType => typeof (LeadingTeamConverterFieldSetting);

		/// <summary>
		/// When set, entries are kept only if their role's production is the one being converted;
		/// this runs before any setting-specific filter.
		/// </summary>
		public bool FilterByRoleProduction { get; set; }

		#region base functions

		/// <summary>
		/// IDs are gathered before loading, and null and empty mean different things. Null means no
		/// restriction. An empty set, for example when the names in Item match no role type, leaves
		/// the data null. Each formatter turns null into an empty string, or into "0" in count-only
		/// mode.
		/// </summary>
		public override string GetValue(ts_DataProduction data, IConverterFieldSetting parameter,
		                                IDictionary<string, object> settingsDictionary)
		{
			HashSet<int> leadingTeamIDs = GetLeadingTeamIDs(parameter);
			HashSet<int> leadingTeamAreaIDs = GetLeadingTeamAreaIDs(parameter);
			// The bounds go into the load filter and, for the XML setting, are applied again per
			// role in FilterBasicCast.
			int? fromUnderstudyPosition = GetUnderstudyPositions(parameter, true);
			int? toUnderstudyPosition = GetUnderstudyPositions(parameter, false);

            List<RolePersonConverterData> roleLeadingTeamData = null;
			// Loading happens only when each restriction is absent or non-empty, because an empty
			// set can match nothing.
			if (leadingTeamIDs == null || leadingTeamIDs.Count != 0)
			{
				if (leadingTeamAreaIDs == null || leadingTeamAreaIDs.Count != 0)
				{
                    roleLeadingTeamData = GetLeadingTeamData(data, leadingTeamIDs, leadingTeamAreaIDs, fromUnderstudyPosition, toUnderstudyPosition);
                }
			}

            // FilterBasicCast passes null through unchanged, so the formatter decides how an empty
            // result looks.
            roleLeadingTeamData = FilterBasicCast(data, roleLeadingTeamData, parameter);

			Func<List<RolePersonConverterData>, string> func = GetValueFunction(parameter);

			return func(roleLeadingTeamData);
		}

		/// <summary>
		/// Returns the lower bound when p1 is true and the upper bound otherwise. Any setting other
		/// than LeadingTeamConverterFieldSetting yields null, meaning no bound.
		/// </summary>
		private int? GetUnderstudyPositions(IConverterFieldSetting parameter, bool p1)
		{
			if (parameter is LeadingTeamConverterFieldSetting set)
			{
				if (!p1)
					return set.XmlSettings.UnderstudyPositionsUpTo;
				return set.XmlSettings.UnderstudyPositionsFrom;
			}

			return null;
		}

		/// <summary>
		/// Dispatches on the setting type after the optional production filter; an unrecognised
		/// setting just materialises the list unchanged.
		/// </summary>
		[CanBeNull]
		private List<RolePersonConverterData> FilterBasicCast(ts_DataProduction production, [CanBeNull] IEnumerable<RolePersonConverterData> list,
		                                                          IConverterFieldSetting parameter)
		{
			if (list == null) return null;


			if (FilterByRoleProduction)
			{
				list = list.Where(d => d.Role.Production == production);
			}


			switch (parameter)
			{
				case LeadingTeamConverterFieldSetting leadingSetting:
					return FilterBasicCast(list, leadingSetting);
				case FieldConverterParameters oldSetting:
					return FilterBasicCast(list, oldSetting);
				default:
					return list.ToList();
			}
		}


		/// <summary>
		/// Each configured XML filter is added as a lazy Where and the list is sorted at the end.
		/// Nothing runs until ToList, so the captured settings are read during that final
		/// enumeration.
		/// </summary>
		private static List<RolePersonConverterData> FilterBasicCast(IEnumerable<RolePersonConverterData> list,
		                                                             LeadingTeamConverterFieldSetting settings)
		{
			// Lepo keeps roles flagged PublishByLeporello and Placard keeps roles flagged Publish;
			// None and any other value leave the list untouched.
			switch (settings.XmlSettings.Filter)
			{
				case CastFieldFilter.Lepo:
					list = list.Where(l => l.Role.PublishByLeporello);
					break;
				case CastFieldFilter.Placard:
					list = list.Where(l => l.Role.Publish);
					break;
				case CastFieldFilter.None:
					break;
			}

			if (settings.XmlSettings.UsePrintRole)
			{
				list = list.Where(r => r.Role.Print == ts_CastPrint.Yes);
			}

			if (settings.XmlSettings.StarRoleFilter.HasValue)
			{
				list = list.Where(r => r.Role.IsStarRole == settings.XmlSettings.StarRoleFilter.Value);
			}

			// Keeps entries whose role has (true) or lacks (false) a start offset for the entry's
			// own Sort value.
			if (settings.XmlSettings.HasSetupTimeFilter.HasValue)
			{
				list = list.Where(d => d.Role.GetStartOffsetMinutes(d.Sort).HasValue == settings.XmlSettings.HasSetupTimeFilter.Value);
			}

			if (settings.XmlSettings.Modul != ts_Module.None)
			{
				list = list.Where(r => r.Role.OwnerGroup.Modul == settings.XmlSettings.Modul);
			}

			// An empty GroupIds list means no owner group restriction.
			if (settings.XmlSettings.GroupIds.Count > 0)
			{
				list = list.Where(r => settings.XmlSettings.GroupIds.Contains(r.Role.OwnerGroup.OwnerGroupId));
			}

			if (settings.XmlSettings.SexFilter != PersonFilter.Sex.No)
			{
				list = list.Where(r => PersonFilter.IsSexSalutationType(settings.XmlSettings.SexFilter, r.Person));
			}

			// These bounds test whether any basic cast entry of the role lies in range, not the
			// row itself. With UpTo 2, a role holding positions 1 and 5 passes, and so does every
			// row of that role, including the one at position 5.
			if (settings.XmlSettings.UnderstudyPositionsUpTo.HasValue)
			{
				list = list.Where(r => r.Role.BasicCast.Any(n => settings.XmlSettings.UnderstudyPositionsUpTo >= n.UnderstudyPosition));
            }
            if (settings.XmlSettings.UnderstudyPositionsFrom.HasValue)
            {
                list = list.Where(r => r.Role.BasicCast.Any(n => settings.XmlSettings.UnderstudyPositionsFrom <= n.UnderstudyPosition));

            }
			// The first sorting becomes OrderBy and the rest ThenBy, so Sortings[0] has top
			// priority. Keys are typed as object, so each is compared by the default comparer of
			// its runtime type.
			if (settings.XmlSettings.Sortings.Count > 0)
			{
				IOrderedEnumerable<RolePersonConverterData> oList = list.OrderBy(GetSortFunc(settings.XmlSettings.Sortings[0]));

				foreach (Sort sorting in settings.XmlSettings.Sortings.Skip(1))
				{
					oList = oList.ThenBy(GetSortFunc(sorting));
				}

				return oList.ToList();
			}

			return list.ToList();
		}

		/// <summary>
		/// Parameter-dictionary path that reads the Module, IsStarRole, HasSetupTime and OwnerGroup
		/// keys; it applies no sorting.
		/// </summary>
		private static List<RolePersonConverterData> FilterBasicCast(IEnumerable<RolePersonConverterData> list,
		                                                             FieldConverterParameters parameters)
		{
			string module = parameters.Parameters.GetOrDefault("Module");

			// When the helper yields ts_Module.None, no module filter is applied.
			ts_Module moduleFilter = ConverterTools.GetEnumFromString(module, ts_Module.None);

			if (moduleFilter != ts_Module.None)
			{
				list = list.Where(r => r.Role.OwnerGroup.Modul == moduleFilter);
			}

			if (parameters.Parameters.TryGetValue("IsStarRole", out string sStarRole))
			{
				// Only the exact string "1" counts as true; any other present value, including
				// "true", keeps only non-star roles.
				bool starRoleFilterValue = sStarRole == "1";

				list = list.Where(c => c.Role.IsStarRole == starRoleFilterValue);
			}

			// Same "1" rule as IsStarRole; a present key with another value keeps roles without a
			// start offset for the row's Sort.
			if (parameters.Parameters.TryGetValue("HasSetupTime", out string sSetupTime))
			{
				bool setupTimeFilterValue = sSetupTime == "1";

				list = list.Where(d => d.Role.GetStartOffsetMinutes(d.Sort).HasValue == setupTimeFilterValue);
			}

			string ownerGroupFilter = parameters.Parameters.GetOrDefault("OwnerGroup");

			// Owner groups are resolved by name through EqualsAnyIC; a null result means no owner
			// group filter.
			IList<ts_DataOwnerGroup> groups = ts_evt.DataCache.GetDataByNames<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(ownerGroupFilter,
				(g, s) => g.Name.EqualsAnyIC(s));

			if (groups != null)
			{
				list = list.Where(r => groups.Contains(r.Role.OwnerGroup));
			}

			return list.ToList();
		}

		/// <summary>
		/// Maps a Sort value to a key selector. Rows without a basic cast get key 0 for Creation,
		/// SetupTime and Rang, and rows without a person get "zzz" for PersonName, which pushes
		/// them after most names.
		/// </summary>
		private static Func<RolePersonConverterData, object> GetSortFunc(Sort sorting)
		{
			switch (sorting)
			{
				case Sort.Lepo:
					return a => a.Role.Leporello;
				case Sort.PersonName:
					return a => a.Person != null ? a.Person.KeyName : "zzz";
				case Sort.Placard:
					return a => a.Role.Plakat;
				case Sort.RoleName:
					return a => a.Role.Name;
				case Sort.RoleSort:
					return a => a.Role.Pos;
				case Sort.Creation:
					return a => a.BasicCast == null ? 0 : a.BasicCast.BasicCastId;
				case Sort.SetupTime:
					// Reads the setup offset stored for the row's GroupPosition and treats a
					// missing offset as 0.
					return a => a.BasicCast == null ? 0 : a.Role.PositionInfoDictionary[a.BasicCast.GroupPosition].PreparationStartOffsetMinutes.GetValueOrDefault();
				case Sort.StartTime:
					// Constant key. Because LINQ ordering is stable, this sorting keeps the order
					// left by earlier keys or, in first place, the input order.
					return a => 0;
				case Sort.CastSort:
					return a => a.Sort;
				case Sort.Rang:
					return a => a.BasicCast == null ? 0 : a.BasicCast.UnderstudyPosition;
				case Sort.Sex:
					return a =>
					       {
						       bool? male = a.Person?.DataAnrede.IsMale;

						       // Male gives 5, not male gives 0, and no person or unknown sex
						       // gives 10, so unknowns sort last.
						       return male == null ? 10 : male.Value ? 5 : 0;
					       };
				default:
					return a => a;
			}
		}

		/// <summary>
		/// Picks the formatter once per call. The XML setting is formatted only when its inner
		/// settings are LeadingTeamConverterFieldInnerSetting; otherwise the field renders empty.
		/// </summary>
		[NotNull]
		private Func<List<RolePersonConverterData>, string> GetValueFunction(IConverterFieldSetting parameter)
		{
			if (parameter is FieldConverterParameters parameters)
				return GetValueFunction(parameters);

			if (parameter is LeadingTeamConverterFieldSetting settings && settings.Settings is LeadingTeamConverterFieldInnerSetting)
			{
				// Without PrimaryGrouping, the whole list goes through the setting's own format in
				// a single RolePersonConverter.
				if (settings.XmlSettings.PrimaryGrouping != PrimaryBasicCastGrouping.None)
				{
					return list => GetGroupedBasicCastValue(list, settings);
				}

				return list => list == null ? string.Empty : ConverterTools.GetValueViaConverterFieldSetting(parameter, new RolePersonConverter(list));
			}

			return list => string.Empty;
		}

		/// <summary>
		/// Only ProductionPart grouping produces output. Rows are grouped by their role's
		/// production, each group's content is built by CreateBasicCastString, and the header
		/// format is evaluated around it.
		/// </summary>
		private string GetGroupedBasicCastValue([CanBeNull] List<RolePersonConverterData> data,
		                                        LeadingTeamConverterFieldSetting settings)
		{
			if (data == null || data.Count == 0) return string.Empty;


			IEnumerable<KeyValuePair<object, List<RolePersonConverterData>>> orderedBasicCast = null;
			Func<object, string, IConverter> headerConverterFunc;

			switch (settings.XmlSettings.PrimaryGrouping)
			{
				case PrimaryBasicCastGrouping.None:
					return string.Empty;
				case PrimaryBasicCastGrouping.ProductionPart:
					orderedBasicCast = data.GroupBy(d => d.Role.Production).ToDictionary(g => (object) g.Key,
					                                                                     g => g.ToList());

					// The header converter wraps the production and the group content.
					// Placeholders starting with "production." are handed to a
					// ProductionConverter, matched case-insensitively, and the Values field
					// returns the content string.
					headerConverterFunc = (header, content) => new DynamicConverter<Tuple<ts_DataProduction, string>>(Tuple.Create(
						                                                                                                  header as ts_DataProduction,
						                                                                                                  content),
					                                                                                                  string.Empty,
					                                                                                                  new Dictionary<string,
						                                                                                                  Func<Tuple<
							                                                                                                  ts_DataProduction
							                                                                                                  , string>,
							                                                                                                  IConverter>
						                                                                                                  >(
						                                                                                                  StringComparer
							                                                                                                  .OrdinalIgnoreCase)
						                                                                                                {
							                                                                                                {
								                                                                                                "production.",
								                                                                                                a =>
								                                                                                                new ProductionConverter(
									                                                                                                a.Item1)
							                                                                                                }
						                                                                                                },

						                                                                                  new IConverterField[]
						                                                                                  {
							                                                                                  new DynamicConverterField<
								                                                                                  Tuple<ts_DataProduction,
									                                                                                  string>>("Values", string.Empty,
								                                                                                   (fielddata, sett) => fielddata.Item2)
						                                                                                  });
					break;
				default:
					return string.Empty;
			}

			return CreateGroupedBasicCastString(settings, orderedBasicCast, headerConverterFunc);
		}

		/// <summary>
		/// Evaluates the header format for each non-empty group and appends the result to the text
		/// using the separator via Add. Without PrimaryGroupingFormat the format is just [Values],
		/// so only the content appears.
		/// </summary>
		private string CreateGroupedBasicCastString(LeadingTeamConverterFieldSetting settings, IEnumerable<KeyValuePair<object, List<RolePersonConverterData>>> orderedBasicCast, Func<object, string, IConverter> headerConverterFunc)
		{
			string headerFormat = string.IsNullOrEmpty(settings.XmlSettings.PrimaryGroupingFormat)
				                      ? "[Values]"
				                      : settings.XmlSettings.PrimaryGroupingFormat;

			string headerSeparator = string.IsNullOrEmpty(settings.XmlSettings.PrimaryGroupingSeparator)
				                         ? string.Empty
				                         : settings.XmlSettings.PrimaryGroupingSeparator;

			string headerText = string.Empty;

			foreach (KeyValuePair<object, List<RolePersonConverterData>> data in orderedBasicCast)
			{
				if (data.Value.Count <= 0) continue;

				string content = CreateBasicCastString(settings, data.Value);

				IConverter headerConverter = headerConverterFunc.Invoke(data.Key, content);

				// MoveNext is called before EvaluateString so the converter stands on its single
				// item.
				headerConverter.MoveNext();

				headerText = headerText.Add(headerConverter.EvaluateString(headerFormat), headerSeparator);
			}

			return headerText;
		}

		/// <summary>
		/// Second grouping level, which splits one production's rows by role and formats each
		/// role's rows with the setting's own format. SecondaryGrouping None returns an empty
		/// string, so primary grouping alone yields headers whose [Values] is empty.
		/// </summary>
		private static string CreateBasicCastString(LeadingTeamConverterFieldSetting settings,
		                                            List<RolePersonConverterData> groupData)
		{
			IEnumerable<IGrouping<object, RolePersonConverterData>> orderedBasicCast;
			Func<object, string, IConverter> headerConverterFunc;

			switch (settings.XmlSettings.SecondaryGrouping)
			{
				case SecondaryBasicCastGrouping.None:
					return string.Empty;
				case SecondaryBasicCastGrouping.Role:
					// GroupBy keeps roles in order of first appearance, so the order set by the
					// sortings carries over.
					orderedBasicCast = groupData.GroupBy(d => (object) d.Role);
					// Placeholders starting with "role." are handed to a RoleConverter for the
					// group's role, and Values returns that role's formatted rows.
					headerConverterFunc = (header, data) => new DynamicConverter<Tuple<ts_DataRole, string>>(Tuple.Create(
						                                                                                         header as ts_DataRole,
						                                                                                         data),
					                                                                                         string.Empty,
					                                                                                         new Dictionary<string,
						                                                                                         Func<Tuple<ts_DataRole, string
							                                                                                         >, IConverter>>(
						                                                                                         StringComparer.OrdinalIgnoreCase)
						                                                                                       {
							                                                                                       {
								                                                                                       "role.",
								                                                                                       a => new RoleConverter(a.Item1)
							                                                                                       }
						                                                                                       },

						                                                                                 new IConverterField[]
						                                                                                 {
							                                                                                 new DynamicConverterField<Tuple<ts_DataRole,
								                                                                                 string>>("Values", string.Empty,
								                                                                                  (fielddata, sett) => fielddata.Item2)
						                                                                                 });
					break;
				default:
					return string.Empty;
			}

			string headerFormat = string.IsNullOrEmpty(settings.XmlSettings.SecondaryGroupingFormat)
				                      ? "[Values]"
				                      : settings.XmlSettings.SecondaryGroupingFormat;

			string headerSeparator = string.IsNullOrEmpty(settings.XmlSettings.SecondaryGroupingSeparator)
				                         ? string.Empty
				                         : settings.XmlSettings.SecondaryGroupingSeparator;

			string headerText = string.Empty;

			foreach (IGrouping<object, RolePersonConverterData> data in orderedBasicCast)
			{
				RolePersonConverter converter = new RolePersonConverter(data.ToList());

				// Each role group is formatted separately, so the setting's format and its own
				// separator apply within a role only.
				string content = ConverterTools.GetValueViaConverterFieldSetting(settings, converter);

				IConverter headerConverter = headerConverterFunc.Invoke(data.Key, content);

				headerConverter.MoveNext();

				headerText = headerText.Add(headerConverter.EvaluateString(headerFormat), headerSeparator);
			}

			return headerText;
		}

		/// <summary>
		/// In count-only mode the result is the row count. Otherwise Format, or else the data
		/// parameter, supplies the per-row format, and the separator (default ", ") joins the rows.
		/// With neither format the field is always empty.
		/// </summary>
		private Func<List<RolePersonConverterData>, string> GetValueFunction(FieldConverterParameters parameter)
		{
			if (parameter.Parameters.GetOrDefault("countonly") == "1")
			{
				// Invariant culture keeps digits plain; three rows give "3", and a null list gives
				// "0".
				return list => list?.Count.ToString(CultureInfo.InvariantCulture) ?? "0";
			}

			string dataFormat = parameter.Format;

			if (string.IsNullOrEmpty(dataFormat))
			{
				dataFormat = parameter.Parameters.GetOrDefault("data");
			}

			if (string.IsNullOrEmpty(dataFormat))
			{
				return list => string.Empty;
			}

			string separator = parameter.Parameters.GetOrDefault("separator");

			if (string.IsNullOrEmpty(separator))
			{
				separator = ", ";
			}

			return list => list != null
				               ? ConverterTools.GetEvaluateStringValue(new RolePersonConverter(list), separator, dataFormat)
				               : string.Empty;
		}

		#endregion

		/// <summary>
		/// Loads basic cast entries for the selected roles in the season found for m_period and
		/// applies the two rank switches. It then adds one placeholder row for each selected role
		/// that has no entry left, so every selected role appears at least once.
		/// </summary>
		[CanBeNull]
		private List<RolePersonConverterData> GetLeadingTeamData(ts_DataProduction production,
		                                                         [CanBeNull] HashSet<int> leadingTeamIDs,
		                                                         [CanBeNull] HashSet<int> leadingTeamAreaIDs,
		                                                         int? fromUnderstudyPosition,
		                                                         int? toUnderstudyPosition)
		{

			IEnumerable<ts_DataRole> roles = production.Roles;

			// Role type and category restrictions combine as AND; a null set skips that
			// restriction.
			if (leadingTeamIDs != null)
			{
				roles = roles.Where(aa => leadingTeamIDs.Contains(aa.RoleTypeId));
			}


			if (leadingTeamAreaIDs != null)
			{
				roles = roles.Where(aa => leadingTeamAreaIDs.Contains(aa.RoleType.RoleTypeCategoryId));
			}

			List<ts_DataRole> rolesList = roles.ToList();

			// Returning null when no role matches skips loading, and the formatters render it as
			// empty.
			if (rolesList.Count == 0) return null;

			ts_DataSeason season = ts_DataSeason_C.GetSeasonFromPeriod(m_period);

			// The understudy bounds go into the load, and persons are not preloaded here;
			// LoadPersons is called right after construction.
			var filter = new BasicCastFilter
			             {
				             Roles = rolesList,
				             Season = season,
							 FromUnderstudyPosition = fromUnderstudyPosition,
							 UpToUnderstudyPosition = toUnderstudyPosition,
							 PreLoadPersons = false
			             };

			ts_DataBasicCast_C bCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, filter, null);
			bCasts.LoadPersons(null);

            IEnumerable<ts_DataBasicCast> filteredBc = bCasts;

			if (!m_withBasicCast)
			{
				// With both switches true no rank filter applies; with m_withBasicCast false, only
				// ranks above FirstStudyCastRank remain.
				filteredBc = filteredBc.Where(bc => bc.UnderstudyPosition > DispoTools.FirstStudyCastRank);
			}

			if (!m_withUnderStudy)
			{
				filteredBc = filteredBc.Where(bc => bc.UnderstudyPosition <= DispoTools.FirstStudyCastRank);
			}

			// Ordered by role position, then GroupPosition, before the placeholder rows are added.
			List<Tuple<ts_DataRole, ts_DataPerson, ts_DataBasicCast>> returnList = filteredBc.OrderBy(bc => bc.Role.Pos)
			                                                                                 .ThenBy(bc => bc.GroupPosition)
			                                                                                 .Select(b => Tuple.Create(b.Role,
				                                                                                 b.Person, b))
			                                                                                 .ToList();

			// Except compares roles by equality, so a role with at least one surviving entry gets
			// no placeholder; every other role gets one row with a null person and a null basic
			// cast.
			foreach (ts_DataRole noBcRole in rolesList.Except(returnList.Select(a => a.Item1)))
			{
				returnList.Add(Tuple.Create<ts_DataRole, ts_DataPerson, ts_DataBasicCast>(noBcRole, null, null));
			}


			// The final sort moves placeholders to their role's Pos. Rows of the same role are
			// then ordered by the basic cast object through its default comparer. Contract is
			// always null on this path.
			return returnList.OrderBy(c => c.Item1.Pos).ThenBy(c => c.Item3).Select(c =>
				new RolePersonConverterData
				{
					Contract = null,
					Person = c.Item2,
					Role = c.Item1,
					BasicCast = c.Item3
				}).ToList();
		}


		/// <summary>
		/// The parameter dictionary resolves role type short names from Item. The XML setting uses
		/// LeadingList directly, where null or empty means no role type restriction.
		/// </summary>
		[CanBeNull]
		private HashSet<int> GetLeadingTeamIDs(IConverterFieldSetting parameter)
		{
			if (parameter is FieldConverterParameters parameters)
				return GetLeadingTeamIds(parameters);

			if (parameter is LeadingTeamConverterFieldSetting && parameter.Settings is LeadingTeamConverterFieldInnerSetting settings)
			{
				if (settings.LeadingList == null || settings.LeadingList.Count == 0) return null;
				return new HashSet<int>(settings.LeadingList);
			}

			return null;
		}




		[CanBeNull]
		private HashSet<int> GetLeadingTeamAreaIDs(IConverterFieldSetting parameter)
		{
			// Role categories can be set only through the XML setting; the parameter path always
			// leaves them unrestricted.
			if (parameter is FieldConverterParameters) return null;

			if (parameter is LeadingTeamConverterFieldSetting set)
			{
				if (set.Settings is LeadingTeamConverterFieldInnerSetting settings)
				{
					if (settings.RoleGroups == null || settings.RoleGroups.Count == 0) return null;
					return settings.RoleGroups.ToHashSet();
				}
			}

			return null;
		}

		/// <summary>
		/// Item is a "|"-separated list compared through EqualsAnyIC with each role type's
		/// ShortName after spaces are removed from it. The input names keep their spaces, so an
		/// entry like "C D" cannot match a stripped name. When nothing matches, the set is empty
		/// and GetValue loads nothing.
		/// </summary>
		[CanBeNull]
		private HashSet<int> GetLeadingTeamIds(FieldConverterParameters parameter)
		{
			string item = parameter.Item;
			if (string.IsNullOrEmpty(item)) return null;



			string[] leadingTeamNames = item.Split('|');

			return ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>()
			               .Where(t => t.ShortName.Replace(" ", string.Empty).EqualsAnyIC(leadingTeamNames)).Select(t => t.RoleTypeId)
			               .ToHashSet();
		}
	}
}
