/*
 * Turns a set of cast entries, each pairing a role with a person, into text for a document field.
 * The caller supplies a function that yields the entries for a data object, and optionally one
 * that resolves the activity they belong to. GetValue dispatches on the setting type. Inline field
 * parameters take a short path of filters and sort keys. A CastConverterFieldSetting runs
 * FilterCast, then an output function, then optional grouping by time, production part or period,
 * and finally the secondary grouping in CreateCastString. Most steps chain deferred LINQ queries,
 * so the supplied sequence is only enumerated when a result is counted, ordered into a list or
 * rendered.
 */
using Aspose.Words;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using ActivityClasses = Jalbeno.DataClasses.Dispo;
using PlanClasses = Jalbeno.DataClasses.Plan;
using PlanClasses2 = Jalbeno.DataClasses.Plan;
using PlanProduktionClasses = Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.FieldConverter.ConverterFields {
    /// <summary>
    /// T is only passed on to m_dataFunc and m_activityFunc, so this class places no constraint on
    /// the source data type.
    /// </summary>
    public class DynamicCastConverterField<T> : ConverterFieldBase<T> {
        #region fields

        private readonly string m_name;
        /// <summary>
        /// Takes the source data and the caller's settings dictionary and yields the unfiltered
        /// cast entries. Entries without a role are dropped by both GetValue paths before anything
        /// else reads Role.
        /// </summary>
        private readonly Func<T, IDictionary<string, object>, IEnumerable<ICast>> m_dataFunc;
        /// <summary>
        /// When null, or when it returns null, every activity-dependent step is skipped: the
        /// premiere check, the production-team merge, mandatory-rule filtering, grouping and the
        /// not-cast roles list.
        /// </summary>
        [CanBeNull] private readonly Func<T, ts_DataActivity>                     m_activityFunc;

        #endregion

        /// <summary>A field listing the cast dataFunc gives; activityFunc (may be null) names the activity the cast plays in.</summary>
        public DynamicCastConverterField(Func<T, IDictionary<string, object>, IEnumerable<ICast>> dataFunc, [CanBeNull] Func<T, ts_DataActivity> activityFunc, string name, string description) {
            this.m_dataFunc = dataFunc;
            this.m_activityFunc = activityFunc;
            this.m_name = name;
            this.Description = description;
        }

        #region properties

        public override string Name => this.m_name;

        /// <summary>
        /// Only the settings type is reported here, although GetValue also accepts
        /// FieldConverterParameters passed inline.
        /// </summary>
        public override Type SettingsType => typeof(CastConverterFieldSetting);

        public override string Description { get; }

        #endregion

        #region private methods

        /// <summary>
        /// Maps one sort option to a key selector. Keys are boxed to object, so OrderBy and ThenBy
        /// compare them with the default comparer. Value types and strings compare by their own
        /// ordering, and a null key sorts before any non-null key.
        /// </summary>
        private static Func<ICast, object> GetOrderFunc(ConverterFieldSettings.Sort sorting) {
            switch (sorting) {
                case ConverterFieldSettings.Sort.Lepo: return a => a.Role.Leporello;
                case ConverterFieldSettings.Sort.PersonName: return a => a.Person.KeyName;
                case ConverterFieldSettings.Sort.Placard: return a => a.Role.Plakat;
                case ConverterFieldSettings.Sort.RoleName: return a => a.Role.Name;
                case ConverterFieldSettings.Sort.RoleSort: return a => a.Role.Pos;
                case ConverterFieldSettings.Sort.Sex: return a => ts_DataSalutation.SortByGender(a.Person);
                case ConverterFieldSettings.Sort.CastSort: return a => a.CastOrderIndex;
                // IsCover is a bool, so false sorts first and regular cast come before covers.
                case ConverterFieldSettings.Sort.Rang: return a => a.IsCover;
                // The three time-based keys read the underlying cast record. They also work for a
                // PossibleCast that wraps one, so entries from either source sort together.
                case ConverterFieldSettings.Sort.Creation: return a => DynamicCastConverterField<T>.SortCastCreateAt(a);
                case ConverterFieldSettings.Sort.SetupTime: return a => DynamicCastConverterField<T>.SortSetupTime(a);
                case ConverterFieldSettings.Sort.StartTime: return a => DynamicCastConverterField<T>.SortStart(a);
                // A constant key leaves all entries equal. Because LINQ ordering is stable, an
                // unknown option keeps the incoming order instead of reordering.
                default: return a => 0;
            }
        }

        /// <summary>
        /// Returns null for entries with no underlying cast record. Those sort ahead of every dated
        /// entry under the default comparer.
        /// </summary>
        private static DateTime? SortCastCreateAt(ICast a) {
            switch (a) {
                case ts_DataCast cast: return cast.CreateAt;
                case PossibleCast pCast when pCast.Cast != null: return pCast.Cast.CreateAt;
                default: return null;
            }
        }

        /// <summary>
        /// A missing setup time counts as 0 minutes, so entries without one sort with the earliest.
        /// </summary>
        private static int SortSetupTime(ICast a) {
            switch (a) {
                case ts_DataCast cast: return cast.StartMaskTimeMinutes ?? 0;
                case PossibleCast pCast when pCast.Cast != null: return pCast.Cast.StartMaskTimeMinutes ?? 0;
                default: return 0;
            }
        }

        /// <summary>
        /// Entries with no underlying cast record get offset 0 and sort with those starting at the
        /// activity start.
        /// </summary>
        private static int SortStart(ICast a) {
            switch (a) {
                case ts_DataCast cast: return cast.StartOffsetMinutes;
                case PossibleCast pCast when pCast.Cast != null: return pCast.Cast.StartOffsetMinutes;
                default: return 0;
            }
        }

        /// <summary>
        /// Lepo and Placard keep only roles flagged for publication in the matching medium. Any
        /// other value, None included, lets everything through.
        /// </summary>
        private static Func<ICast, bool> GetFilterFunc(ConverterFieldSettings.CastFieldFilter filter) {
            switch (filter) {
                case ConverterFieldSettings.CastFieldFilter.Lepo: return a => a.Role.PublishByLeporello;
                case ConverterFieldSettings.CastFieldFilter.Placard: return a => a.Role.Publish;
                case ConverterFieldSettings.CastFieldFilter.None: return a => true;
                default: return a => true;
            }
        }

        /// <summary>
        /// Dispatches on the runtime type of the setting.
        /// </summary>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary) {
            switch (parameter) {
                case CastConverterFieldSetting castSetting: return this.GetValueByCastConverterFieldSetting(castSetting, data, settingsDictionary);
                case FieldConverterParameters fcParams: return this.GetValueByFieldConverterParameters(fcParams, data, settingsDictionary);
            }
            // Any other setting type renders as an empty field.
            return string.Empty;
        }

        /// <summary>
        /// Handles inline field parameters. Each recognised key adds one more Where clause to the
        /// same deferred query, and the result is only materialised when handed to
        /// PossibleCastConverter.
        /// </summary>
        private string GetValueByFieldConverterParameters(FieldConverterParameters fieldConverterParameters, T data, IDictionary<string, object> settingsDictionary) {
            IEnumerable<ICast> possibleCastData = this.m_dataFunc(data, settingsDictionary).Where(d => d.Role != null);
            HashSet<int> taskAreaFilter = null;
            // "taskarea" holds pipe-separated short names, matched case-insensitively against the
            // role-type master data. Names with no match are skipped. For example "A||B" splits
            // into "A" and "B", because empty entries are removed.
            if (fieldConverterParameters.Parameters.TryGetValue("taskarea", out string filter)) {
                taskAreaFilter = new HashSet<int>();
                string[] taskAreaNames = filter.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string taskAreaName in taskAreaNames) {
                    var taskArea = ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>().FirstOrDefault(ta => string.Equals(taskAreaName, ta.ShortName, StringComparison.OrdinalIgnoreCase));
                    if (taskArea != null)
                        taskAreaFilter.Add(taskArea.RoleTypeId);
                }
            }
            // If no name matched, the set is empty and no task-area filter is applied. An unknown
            // name therefore widens the output rather than emptying it.
            if (taskAreaFilter is { Count: > 0 })
                possibleCastData = possibleCastData.Where(c => taskAreaFilter.Contains(c.Role.RoleTypeId));

            if (fieldConverterParameters.Parameters.TryGetValue("IsStarRole", out string isStarRole)) {
                // Only the exact text "1" means true. Any other value, including "true", filters
                // for non-star roles.
                bool starRoleFilterValue = isStarRole == "1";
                possibleCastData = possibleCastData.Where(c => c.Role.IsStarRole == starRoleFilterValue);
            }


            if (fieldConverterParameters.Parameters.TryGetValue("HasSetupTime", out string hasSetupTime)) {
                bool setupTimeFilterValue = hasSetupTime == "1";
                // Here the setup time comes from the entry itself. FilterCast's setup-time filter
                // instead asks the role for its start offset.
                possibleCastData = possibleCastData.Where(d => d.StartMaskTimeMinutes.HasValue == setupTimeFilterValue);
            }


            if (fieldConverterParameters.Parameters.TryGetValue("iscover", out string iscover)) {
                bool iscoverfilter = iscover == "1";
                possibleCastData = possibleCastData.Where(c => c.IsCover == iscoverfilter);
            }

            List<ConverterFieldSettings.Sort> orders;
            if (fieldConverterParameters.Parameters.TryGetValue("Order", out string orderText)) {
                // The sort list may be separated by ; , | space or /. Names parse
                // case-insensitively. A token that fails to parse yields the enum's default (zero)
                // value, and Distinct keeps only the first occurrence of each sort. For example
                // "RoleName,rolename" gives a single RoleName sort.
                orders = orderText.Split(new[] { ';', ',', '|', ' ', '/' }, StringSplitOptions.RemoveEmptyEntries).Select(os => {
                    Enum.TryParse(os, true, out ConverterFieldSettings.Sort o);
                    return o;
                }).Distinct().ToList();
            } else {
                // Without an "Order" key, entries sort by role position, then by their index
                // within the role.
                orders = new List<ConverterFieldSettings.Sort> { ConverterFieldSettings.Sort.RoleSort, ConverterFieldSettings.Sort.CastSort };
            }

            // ToList runs the whole filter chain once. The converter then formats the ordered list
            // according to the remaining parameters.
            var possibleCastConverter = new PossibleCastConverter(DynamicCastConverterField<T>.OrderPossibleCast(orders, possibleCastData).ToList());
            return ConverterTools.GetValueViaFieldConverterParameters(fieldConverterParameters, possibleCastConverter);
        }

        /// <summary>
        /// Handles a full CastConverterFieldSetting. Steps run in a fixed order: the premiere gate,
        /// collecting entries, FilterCast, the not-default filter, the output function, then
        /// grouping or flat rendering, and finally the not-cast roles.
        /// </summary>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure")]
        private string GetValueByCastConverterFieldSetting(CastConverterFieldSetting paras, T data, IDictionary<string, object> settingsDictionary) {
            var activity = this.m_activityFunc?.Invoke(data);
            var settings = paras.XmlSetting;
            // With OnlyIfPremier set, the field is empty for any activity whose type is not a
            // premiere. Without a resolved activity, the check is skipped.
            if (activity != null && settings.OnlyIfPremier && !activity.ActivityType.IsPremiere)
                return string.Empty;
            // possibleCast is kept separately from dataList because the not-cast roles step
            // further down compares against this set before any filtering.
            IEnumerable<ICast> possibleCast = this.m_dataFunc(data, settingsDictionary);
            possibleCast = possibleCast.Where(d => d.Role != null);
            IEnumerable<ICast> dataList;
            // For performances with AddProductionTeam, the entries' own production-team roles are
            // replaced by the leading team derived from basic cast. Union also removes duplicates
            // under the entries' default equality.
            if (activity != null && activity.ActivityType.IsPerformance && settings.AddProductionTeam) {
                dataList = possibleCast.Where(n => n.Role.IsProductionTeam == false).Select(n => n);
                dataList = dataList.Union(this.LeadingTeamCast(activity));
            } else {
                dataList = possibleCast.Select(n => n);
            }
            dataList = DynamicCastConverterField<T>.FilterCast(dataList, settings);
            // Keeps entries whose role type has no rule in the activity type's role groups, or
            // whose rule is not mandatory. Only casts that differ from the defaults remain.
            if (activity != null && settings.OutputOnlyIfNotDefault) {
                dataList = dataList.Where(d => activity.ActivityType.RoleGroups.RoleGroupDictionary.TryGetValue(d.Role.RoleTypeId, out ts_DataCastRule rule) == false || rule.IsMandatory == false);
            }

            switch (settings.OutputFunction) {
                // First and Last sort by the configured sortings and keep one entry. An empty
                // filtered list yields an empty field at once.
                case OutputFunction.First:
                    var ownerFirst = DynamicCastConverterField<T>.OrderPossibleCast(settings.Sortings, dataList).FirstOrDefault();
                    if (ownerFirst == null)
                        return string.Empty;
                    dataList = new[] { ownerFirst };
                    break;
                case OutputFunction.Last:
                    var ownerLast = DynamicCastConverterField<T>.OrderPossibleCast(settings.Sortings, dataList).LastOrDefault();
                    if (ownerLast == null)
                        return string.Empty;
                    dataList = new[] { ownerLast };
                    break;

                // With grouping active, sorting is left to the grouping code, which sorts each
                // group's members separately.
                case OutputFunction.List:
                    if (settings.Grouping == ConverterFieldSettings.CastGrouping.None)
                        dataList = DynamicCastConverterField<T>.OrderPossibleCast(settings.Sortings, dataList).ToList();
                    break;

                case OutputFunction.Count:
                    // Counts entries after all filters. "N0" formats with the current culture's
                    // group separator and no decimals, so 1234 becomes "1,234" under en-US.
                    return dataList.Count().ToString("N0");
            }

            // Grouping needs the activity. Without one, the grouping setting is ignored except for
            // the Time check below, and a flat list is produced.
            if (activity != null && settings.Grouping != ConverterFieldSettings.CastGrouping.None) {
                return this.GetGroupedCastList(paras, dataList.ToList(), activity);
            }
            string value = string.Empty;
            // The list is rendered again in the configured order. For First and Last this is a
            // single entry.
            if (dataList.Any() || settings.Grouping == ConverterFieldSettings.CastGrouping.Time)
                value = DynamicCastConverterField<T>.CreateCastString(paras, DynamicCastConverterField<T>.OrderPossibleCast(settings.Sortings, dataList));

            // Appends one formatted line per production role that has a rule in the activity
            // type's role groups but does not appear among the unfiltered entries. A role removed
            // only by FilterCast therefore still counts as cast.
            if (activity != null && settings.OutputOnlyIfNotDefault && !string.IsNullOrEmpty(settings.NotCastedRolesOutputFormat)) {
                var notCastedRoles = activity.Production.Roles.Except(possibleCast.Select(d => d.Role)).Where(r => activity.ActivityType.RoleGroups.RoleGroupDictionary.ContainsKey(r.RoleTypeId)).ToList();
                if (notCastedRoles.Count > 0) {
                    var roleConverter = new RoleConverter(notCastedRoles);
                    while (roleConverter.MoveNext()) {
                        // Each not-cast role is joined onto the value using the field's separator.
                        value = value.Add(roleConverter.EvaluateString(settings.NotCastedRolesOutputFormat), paras.Seperator);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// The first sort uses OrderBy and each further one ThenBy, so later sorts only break ties.
        /// For example [RoleSort, CastSort] orders by Role.Pos, then by CastOrderIndex. An empty
        /// list returns the input unchanged and unsorted.
        /// </summary>
        public static IEnumerable<ICast> OrderPossibleCast(IList<ConverterFieldSettings.Sort> orders, IEnumerable<ICast> possibleCastList) {
            if (orders.Count > 0) {
                var orderedList = possibleCastList.OrderBy(DynamicCastConverterField<T>.GetOrderFunc(orders[0]));
                for (int i = 1; i < orders.Count; i++) {
                    var ordering        = orders[i];
                    var orderingfunctor = DynamicCastConverterField<T>.GetOrderFunc(ordering);
                    orderedList = orderedList.ThenBy(orderingfunctor);
                }
                possibleCastList = orderedList;
            }

            return possibleCastList;
        }

        /// <summary>
        /// Builds PossibleCast entries for the production's team roles owned by the presentation
        /// module. It uses each role's basic-cast assignments whose period contains the activity's
        /// Date2, so only assignments valid on that date are included.
        /// </summary>
        private IEnumerable<ICast> LeadingTeamCast(ts_DataActivity activity) {
            var leadingTeam = activity.Production.Roles.Where(n => n.IsProductionTeam && n.OwnerGroup.Modul == ts_Module.Praesentation)
                                      .SelectMany(n => n.BasicCast.Where(bc => bc.Period.ContainsDate(activity.Date2)))
                                      .Select(n => new PossibleCast(activity, n.Role, n.Person, n.GroupPosition));

            return leadingTeam;
        }

        /// <summary>
        /// Applies each configured filter as a further deferred Where clause. Filters whose setting
        /// is null, empty or default are skipped.
        /// </summary>
        private static IEnumerable<ICast> FilterCast(IEnumerable<ICast> dataList, CastConverterFieldInnerSetting settings) {
            // PersonIds is an exclusion list: listed persons are removed, not kept.
            if (settings.PersonIds != null && settings.PersonIds.Count > 0) {
                dataList = dataList.Where(d => !settings.PersonIds.Contains(d.Person.PersonId));
            }

            // RoleGroups matches the role type's category id, while TaskAreaIds below matches the
            // role type id itself.
            if (settings.RoleGroups != null && settings.RoleGroups.Count > 0) {
                dataList = dataList.Where(d => settings.RoleGroups.Contains(d.Role.RoleType.RoleTypeCategoryId));
            }

            if (settings.TaskAreaIds != null && settings.TaskAreaIds.Count > 0) {
                dataList = dataList.Where(d => settings.TaskAreaIds.Contains(d.Role.RoleTypeId));
            }

            if (settings.SexFilter != PersonFilter.Sex.Default) {
                dataList = dataList.Where(r => PersonFilter.IsSexSalutationType(settings.SexFilter, r.Person));
            }

            if (settings.Filter != ConverterFieldSettings.CastFieldFilter.None)
                dataList = dataList.Where(DynamicCastConverterField<T>.GetFilterFunc(settings.Filter));

            // Drops entries whose effective print setting is NotDisplayed.
            if (settings.UsePrintRole) {
                dataList = dataList.Where(a => a.PrintInternalEffective != ts_CastPrint.NotDisplayed);
            }

            if (settings.StarRoleFilter.HasValue) {
                dataList = dataList.Where(a => a is not null && a.Role.IsStarRole == settings.StarRoleFilter.Value);
            }

            // Entries are kept only when the activity type uses setup times and the role's start
            // offset for the entry's index matches the requested presence. When the type has no
            // setup times, the entry is dropped whatever the filter value is.
            if (settings.HasSetUpTimeFilter.HasValue) {
                dataList = dataList.Where(d => d.Activity.ActivityType.UseSetupTimes && d.Role.GetStartOffsetMinutes(d.CastOrderIndex).HasValue == settings.HasSetUpTimeFilter.Value);
            }

            // Keeps roles whose owner module is contained in the configured flags. Enum.HasFlag
            // with a zero value returns true, so a role whose module is None always passes.
            if (settings.Modul != ts_Module.None) {
                dataList = dataList.Where(a => settings.Modul.HasFlag(a.Role.OwnerGroup.Modul));
            }

            if (settings.GroupIds != null && settings.GroupIds.Count > 0) {
                dataList = dataList.Where(d => settings.GroupIds.Contains(d.Role.OwnerGroupId));
            }

            // Entries with no status are always kept. Only entries with a status outside the list
            // are removed.
            if (settings.CastStatus is { Count: > 0 }) {
                dataList = dataList.Where(d => d.CastStatus == null || settings.CastStatus.Contains(d.CastStatus));
            }

            if (settings.GuestFilter != ts_DataAddressPlan.ContractType.All) {
                // The period spans the activity dates of the first and last entries in their
                // current enumeration order, not the minimum and maximum.
                var from = dataList.Select(d => d.Activity.Date).FirstOrDefault();
                var to = dataList.Select(d => d.Activity.Date).LastOrDefault();
                // An empty list gives the default date, so the guest filter is skipped and the
                // list stays empty.
                if (from != default) {
                    var period = new Zeitraum(from, to);
                    // VacationOrUnavailable keeps persons with an overlapping contract outside the
                    // attendance-duty category. Every other non-All value keeps persons with an
                    // overlapping attendance-duty contract.
                    if (settings.GuestFilter == ts_DataAddressPlan.ContractType.VacationOrUnavailable) {
                        dataList = dataList.Where(c => c.Person.Contracts.Any(con => (con.Period.OverlapsWith(period, PeriodComparisonType.Overlaps)) && con.ContractType.ContractTypesCategory != ts_ContractTypesCategoryEnum.AnwesenheitsPflicht));
                    } else {
                        dataList = dataList.Where(c => c.Person.Contracts.Any(con => (con.Period.OverlapsWith(period, PeriodComparisonType.Overlaps)) && con.ContractType.ContractTypesCategory == ts_ContractTypesCategoryEnum.AnwesenheitsPflicht));
                    }
                }
            }

            // Entries whose role id is -1 appear only when OnlyCoach is set and are removed in
            // every other case.
            if (settings.OnlyCoach) {
                dataList = dataList.Where(c => c.Role.RoleId == -1);
            } else {
                dataList = dataList.Where(c => !(c.Role.RoleId == -1));
            }

            if (settings.OnlyCover.HasValue) {
                dataList = dataList.Where(c => c.IsCover == settings.OnlyCover.Value);
            }

            return dataList;
        }

        /// <summary>
        /// Converts the filtered entries into a sequence of (group key, members) pairs plus an
        /// optional header function, then delegates the text to CreateGroupedCastString.
        /// </summary>
        private string GetGroupedCastList(CastConverterFieldSetting settings, List<ICast> dataList, ts_DataActivity activity) {
            // Time grouping still runs for an empty list, so its sections can render. Every other
            // grouping yields an empty field.
            if (dataList.Count == 0 && settings.XmlSetting.Grouping != ConverterFieldSettings.CastGrouping.Time)
                return string.Empty;
            IEnumerable<KeyValuePair<object, List<ICast>>> orderedCast;
            Func<object, string> getGroupHeader;
            switch (settings.XmlSetting.Grouping) {
                case ConverterFieldSettings.CastGrouping.Time:
                    // With no configured sortings, GetSections is asked to apply its own order.
                    // Otherwise each section's members are sorted later by the configured
                    // sortings.
                    var sortByUs = settings.XmlSetting.Sortings.Count == 0;
                    orderedCast = ActivityTimeSection.GetSections(activity, dataList, Module.ArtisticSoloistModules, sortByUs).Select(n => new KeyValuePair<object, List<ICast>>(n, n.Cast.ToList()));
                    // No header function is needed because time sections carry their own header
                    // format in CreateGroupedCastString.
                    getGroupHeader = null;
                    break;
                case ConverterFieldSettings.CastGrouping.ProductionPart:
                    // Every production part becomes a group, ordered by Sort then child id, even
                    // when no entry belongs to it.
                    orderedCast = activity.Production.ProductionParts.OrderBy(a => a.Sort).ThenBy(a => a.ChildProductionId)
                                          .Select(a => new KeyValuePair<object, List<ICast>>(a, dataList.Where(c => c.Role.ProductionId == a.ChildProductionId).ToList()));
                    var firstPart = orderedCast.First();
                    var firstProduction = (ProductionChild)firstPart.Key;
                    // The first part's title is hidden only when it is the parent production
                    // itself and it has cast. A real child part, or an empty first part, keeps its
                    // title.
                    bool showFirstTitle = firstProduction.ChildProductionId != firstProduction.ParentProductionId || firstPart.Value.Count == 0;
                    ProductionChild hideThis = showFirstTitle ? null : firstProduction;
                    getGroupHeader = a => {
                        var productionChild = (ProductionChild)a;
                        return productionChild == hideThis ? string.Empty : productionChild.ChildProduction.Title;
                    };
                    break;
                case ConverterFieldSettings.CastGrouping.StartEnd:
                    // Groups by activity and period together, ordered by that pair, so one period
                    // shared by two activities forms two groups.
                    orderedCast = dataList.GroupBy(c => Tuple.Create(c.Activity, c.Period)).OrderBy(c => c.Key).Select(c => new KeyValuePair<object, List<ICast>>(c.Key, c.ToList()));
                    var firstKey = (Tuple<ts_DataActivity, Zeitraum>)orderedCast.First().Key;
                    getGroupHeader = a => {
                        var castPeriod = (Tuple<ts_DataActivity, Zeitraum>)a;
                        // With HideFirstPeriod, a group gets no time header when its period equals
                        // both its activity's period and the first group's period.
                        if (settings.XmlSetting.HideFirstPeriod && castPeriod.Item1.Period == castPeriod.Item2 && castPeriod.Item2 == firstKey.Item2)
                            return string.Empty;
                        return castPeriod.Item2.ToString("t");
                    };
                    break;
                case ConverterFieldSettings.CastGrouping.ProductionPartStart:
                    // For each part ordered as above, entries are grouped by period start and
                    // ordered by time of day. A part without entries contributes no group here.
                    var productionGroup = activity.Production.ProductionParts.OrderBy(a => a.Sort).ThenBy(a => a.ChildProductionId).Select(a => new
                        {a,
                        castByDate = dataList.Where(c => c.Role.ProductionId == a.ChildProductionId).GroupBy(c => c.Period.Start).OrderBy(n => n.Key.TimeOfDay)}).ToList();

                    var castByProductionAndPeriodStart = new List<KeyValuePair<object, List<ICast>>>();

                    foreach (var production in productionGroup) {
                        bool firstpart = true;
                        foreach (var periodGroup in production.castByDate) {
                            var headerString = string.Empty;
                            // Only the first time group of a child part carries the part title.
                            // Parts that are the parent production get no title.
                            if (firstpart && production.a.ChildProduction != production.a.ParentProduction) {
                                headerString = headerString.AddWithSpace(production.a.ChildProduction.Title);
                            }
                            // The time is left out only for the first group of a part when
                            // HideFirstPeriod is set and that group starts at the activity start.
                            if (!firstpart || !settings.XmlSetting.HideFirstPeriod || periodGroup.Key != activity.Start) {
                                headerString = headerString.AddWithSpace(periodGroup.Key.ToString("t"));
                            }
                            // The finished header string becomes the group key, and the header
                            // function below just returns it.
                            castByProductionAndPeriodStart.Add(new KeyValuePair<object, List<ICast>>(headerString, periodGroup.ToList()));
                            firstpart = false;
                        }
                    }

                    orderedCast = castByProductionAndPeriodStart;
                    getGroupHeader = a => {
                        return a.ToString();
                    };
                    break;

                case ConverterFieldSettings.CastGrouping.ProductionPartStartEnd:
                    // Shows the first period unless HideFirstPeriod is set. The Forced variant
                    // below always shows times.
                    orderedCast = DynamicCastConverterField<T>.GetOrderedCastProductionPartStartEnd(dataList, activity, settings.XmlSetting.HideFirstPeriod == false);
                    getGroupHeader = a => {
                        return a.ToString();
                    };
                    break;

                case ConverterFieldSettings.CastGrouping.ProductionPartStartEndForced:
                    orderedCast = DynamicCastConverterField<T>.GetOrderedCastProductionPartStartEnd(dataList, activity, true);
                    getGroupHeader = a => {
                        return a.ToString();
                    };
                    break;

                // Unknown grouping values render as an empty field.
                default:
                    return string.Empty;
            }
            return DynamicCastConverterField<T>.CreateGroupedCastString(settings, orderedCast, getGroupHeader);
        }

        /// <summary>
        /// Groups each production part's entries by their full period, ordered by period, and
        /// builds a header string per group. Parts with no entries produce no group.
        /// </summary>
        private static IEnumerable<KeyValuePair<object, List<ICast>>> GetOrderedCastProductionPartStartEnd(List<ICast> dataList, ts_DataActivity activity, bool forcedTimes) {
            var productionParts = activity.Production.ProductionParts.OrderBy(a => a.Sort).ThenBy(a => a.ChildProductionId);
            var groupingFunction = new Func<ICast, Zeitraum>(c => c.Period);
            var blub = productionParts.Select(a => new { production = a,
                                                         castByDate = dataList.Where(c => c.Role.ProductionId == a.ChildProductionId).GroupBy(groupingFunction).OrderBy(b => b.Key),
                                                       });
            var castByProductionAndPeriod = new List<KeyValuePair<object, List<ICast>>>();
            foreach (var production in blub) {
                bool firstpart = true;
                foreach (var periodGroup in production.castByDate) {
                    string headerString = string.Empty;
                    if (firstpart && production.production.ChildProduction != production.production.ParentProduction) {
                        // The title ends with a vertical tab, which Word documents treat as a
                        // manual line break, so the time appears on the next line.
                        headerString = headerString.AddWithSpace(production.production.ChildProduction.Title + "\v");
                    }
                    if (forcedTimes) {
                        headerString += periodGroup.Key.ToString("t");
                    } else {
                        // A period that differs from the activity's start or end always shows its
                        // time. One matching the activity exactly shows it only when it is not the
                        // part's first group. For example, in a 19:00–22:00 activity, the first
                        // 19:00–22:00 group gets no time.
                        if (periodGroup.Key.Start != activity.Start || periodGroup.Key.End != activity.End) {
                            headerString += periodGroup.Key.ToString("t");
                        } else if (!firstpart) {
                            headerString += periodGroup.Key.ToString("t");
                        }
                    }
                    castByProductionAndPeriod.Add(new KeyValuePair<object, List<ICast>>(headerString, periodGroup.ToList()));
                    firstpart = false;
                }
            }

            return castByProductionAndPeriod;
        }

        /// <summary>
        /// Concatenates the groups, putting GroupSeperator before every group except the first.
        /// Each group's members are sorted by the configured sortings before rendering.
        /// </summary>
        private static string CreateGroupedCastString(CastConverterFieldSetting setting, IEnumerable<KeyValuePair<object, List<ICast>>> orderedCast, [CanBeNull] Func<object, string> getGroupHeader) {
            string groupsResult = string.Empty;
            bool firstGroup = true;
            foreach (var groupedCast in orderedCast) {
                if (firstGroup == false)
                    groupsResult += setting.XmlSetting.GroupSeperator;
                switch (groupedCast.Key) {
                    // A time section becomes the group header itself: its cast text is stored in
                    // PositionText and the whole section is rendered through the group format.
                    case ActivityTimeSection section:
                        string castString = DynamicCastConverterField<T>.CreateCastString(setting, DynamicCastConverterField<T>.OrderPossibleCast(setting.XmlSetting.Sortings, groupedCast.Value));
                        // NoTimes is called before rendering, so a first section starting at the
                        // activity start shows no times under HideFirstPeriod.
                        if (firstGroup && setting.XmlSetting.HideFirstPeriod && section.Start == section.Activity.Start)
                            section.NoTimes();
                        section.PositionText = castString;
                        // An empty GroupFormat falls back to a built-in template that reads the
                        // section's times and cast.
                        string timeFormat = !string.IsNullOrEmpty(setting.XmlSetting.GroupFormat) ? setting.XmlSetting.GroupFormat : "[times§f_ ][cast]";
                        groupsResult += DynamicCastConverterField<T>.EvaluateCastGroupHeader(timeFormat, section);
                        break;
                    default:
                        if (getGroupHeader != null) {
                            string sectionHeader = getGroupHeader(groupedCast.Key);
                            groupsResult += sectionHeader;
                        }
                        // The rendered members are appended via Add, with TextBeforeGroupMembers
                        // as the separator argument after the header.
                        groupsResult = groupsResult.Add(DynamicCastConverterField<T>.CreateCastString(setting, DynamicCastConverterField<T>.OrderPossibleCast(setting.XmlSetting.Sortings, groupedCast.Value)), setting.XmlSetting.TextBeforeGroupMembers);
                        break;
                }
                firstGroup = false;
            }

            return groupsResult;
        }

        /// <summary>
        /// Renders one time section through a converter. MoveNext has to be called first to
        /// position the converter on that single section before EvaluateString reads it.
        /// </summary>
        [LocalizationRequired(false)]
        private static string EvaluateCastGroupHeader(string groupHeaderFormat, ActivityTimeSection section) {
            var con = new ActivityTimeSectionConverter(section);
            con.MoveNext();
            return con.EvaluateString(groupHeaderFormat);
        }

        /// <summary>
        /// Splits the entries by the secondary grouping, renders each group's members with the
        /// field setting, and wraps that text in a per-group converter. Its "Values" field returns
        /// the member text, so the secondary format can combine it with the group key. An empty
        /// input produces no groups and an empty string.
        /// </summary>
        private static string CreateCastString(CastConverterFieldSetting setting, IEnumerable<ICast> casts) {
            // Defaults make each group print only its members, with no separator between groups.
            string secondaryGroupFormat = string.IsNullOrEmpty(setting.XmlSetting.SecondaryGroupingFormat) ? "[Values]" : setting.XmlSetting.SecondaryGroupingFormat;
            string secondaryGroupSeperator = string.IsNullOrEmpty(setting.XmlSetting.SecondaryGroupingSeperator) ? string.Empty : setting.XmlSetting.SecondaryGroupingSeperator;

            IEnumerable<IGrouping<object, ICast>> orderedCast;
            Func<object, string, IConverter> recreateConverter;
            switch (setting.XmlSetting.SecondaryGrouping) {
                case ConverterFieldSettings.SecondaryCastGrouping.Role:
                    orderedCast = casts.GroupBy(c => c.Role);
                    // The "role." prefix gives the secondary format access to the group's role
                    // through a RoleConverter. The person grouping does the same through "person."
                    // and a ContactConverter.
                    Dictionary<string, Func<Tuple<ts_DataRole, string>, IConverter>> subsRole = new Dictionary<string, Func<Tuple<ts_DataRole, string>, IConverter>> {
                        { "role.", a => new RoleConverter(a.Item1) }
                    };
                    recreateConverter = (header, data) => new DynamicConverter<Tuple<ts_DataRole, string>>(new Tuple<ts_DataRole, string>(header as ts_DataRole, data), string.Empty, subsRole,
                                                                                                           new[] { new DynamicConverterField<Tuple<ts_DataRole, string>>("Values", string.Empty, (fieldData, sett) => {
                                                                                                               return fieldData.Item2;
                                                                                                           },
                                                                                                                                                                 null) });
                    break;

                case ConverterFieldSettings.SecondaryCastGrouping.Person:
                    orderedCast = casts.GroupBy(c => c.Person);
                    Dictionary<string, Func<Tuple<ts_DataPerson, string>, IConverter>> subsPerson = new Dictionary<string, Func<Tuple<ts_DataPerson, string>, IConverter>> {
                        { "person.", a => new ContactConverter(a.Item1) }
                    };
                    recreateConverter = (header, data) => new DynamicConverter<Tuple<ts_DataPerson, string>>(new Tuple<ts_DataPerson, string>(header as ts_DataPerson, data), string.Empty, subsPerson,
                                                                                                              new[] { new DynamicConverterField<Tuple<ts_DataPerson, string>>("Values", string.Empty, (fieldData, sett) => {
                                                                                                                  return fieldData.Item2;
                                                                                                              },
                                                                                                                                                                      null) });
                    break;
                case ConverterFieldSettings.SecondaryCastGrouping.Collective:
                    // Splits entries into two groups keyed by resource strings, one for collective
                    // role types and one for individual persons. The "empty." prefix offers no
                    // group data.
                    orderedCast = casts.GroupBy(c => c.Role.RoleType.IsCollective ? Resources.DynamicCastConverterField_CollectiveGroupKey : Resources.DynamicCastConverterField_PersonsGroupKey);
                    Dictionary<string, Func<Tuple<string, string>, IConverter>> subColls = new Dictionary<string, Func<Tuple<string, string>, IConverter>> {
                        { "empty.", a => new EmptyConverter() }
                    };
                    recreateConverter = (header, data) => new DynamicConverter<Tuple<string, string>>(new Tuple<string, string>(header as string, data), string.Empty, subColls,
                                                                                                      new[] { new DynamicConverterField<Tuple<string, string>>("Values", string.Empty, (fieldData, sett) => {
                                                                                                          return fieldData.Item2;
                                                                                                      },
                                                                                                                                                       null) });
                    break;
                default:
                    // All entries share one empty key, so the list renders as a single group with
                    // no sub-converters.
                    orderedCast = casts.GroupBy(c => string.Empty);
                    recreateConverter = (header, data) => new DynamicConverter<Tuple<object, string>>(new Tuple<object, string>(header, data), string.Empty, null,
                                                                                                         new[] { new DynamicConverterField<Tuple<object, string>>("Values", string.Empty, (fieldData, sett) => {
                                                                                                             return fieldData.Item2;
                                                                                                         },
                                                                                                                                                              null) });
                    break;
            }

            string result = string.Empty;
            foreach (IGrouping<object, ICast> irolegroup in orderedCast) {
                // Each group's members are formatted through the same field setting as an
                // ungrouped list.
                PossibleCastConverter con = new PossibleCastConverter(irolegroup.ToList());
                string roleString = ConverterTools.GetValueViaConverterFieldSetting(setting, con);
                IConverter roleConverter = recreateConverter(irolegroup.Key, roleString);
                // Like EvaluateCastGroupHeader, the wrapper must be positioned with MoveNext
                // before EvaluateString.
                roleConverter.MoveNext();
                // Group outputs are joined with the secondary separator through Add.
                result = result.Add(roleConverter.EvaluateString(secondaryGroupFormat), secondaryGroupSeperator);
            }
            return result;
        }

        #endregion private methods

        /// <summary>
        /// Requests that cast data be preloaded before this field is evaluated.
        /// </summary>
        public override PreloadSection? DataToPreload => PreloadSection.Cast;
    }
}
