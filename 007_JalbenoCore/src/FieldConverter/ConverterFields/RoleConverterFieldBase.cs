/*
 * Turns a list of roles into the text of a named converter field. GetValue first narrows the roles
 * by role type IDs and role type category codes, then applies further filters that depend on the
 * kind of setting passed in, and finally runs a formatting function chosen for that same setting
 * kind. For a RoleConverterFieldSetting, roles can be grouped by production and then by role type,
 * and each group is rendered through a DynamicConverter template and joined with a separator. For
 * FieldConverterParameters, the output is either a count or the roles formatted one by one and
 * joined with a separator. The role type ID set built at the start is reused by the grouping step
 * so that role types without roles can still be listed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// The field name comes from the constructor, so several differently named fields can share
    /// this implementation; all of them use RoleConverterFieldSetting as their settings type.
    /// </summary>
    public class RoleConverterFieldBase : ConverterFieldBase<IList<ts_DataRole>>
    {
        public RoleConverterFieldBase(string name) { Name = name; }

        public override string Name { get; }

        public override string Description => string.Empty;

        public override Type SettingsType => typeof(RoleConverterFieldSetting);

        /// <summary>
        /// The steps run in a fixed order: role type and category narrowing, then setting-specific
        /// filters, then formatting. The role type ID set is computed once and passed to both the
        /// narrowing and the formatting step.
        /// </summary>
        public override string GetValue(IList<ts_DataRole> roles, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var leadingTeamIDs = this.GetLeadingTeamIDs(parameter);
            var leadingTeamAreaIDs = this.GetLeadingTeamAreaIDs(parameter);
            var list = GetRoleData(roles, leadingTeamIDs, leadingTeamAreaIDs);
            list = FilterRoles(list, parameter);
            var func = GetValueFunction(parameter, leadingTeamIDs);
            return func(list);
        }

        #region FILTER

        [CanBeNull]
        private List<ts_DataRole> FilterRoles([CanBeNull] IEnumerable<ts_DataRole> list, IConverterFieldSetting parameter)
        {
            if (list == null)
                return null;

            if (parameter is RoleConverterFieldSetting basicCastSetting)
                return FilterRoles(list, basicCastSetting);

            if (parameter is FieldConverterParameters fieldParameters)
                return FilterRoles(list, fieldParameters);

            return list.ToList();
        }

        /// <summary>
        /// Each filter is chained lazily and applies only when its setting is configured; the list
        /// is enumerated once, at the final ToList.
        /// </summary>
        private static List<ts_DataRole> FilterRoles(IEnumerable<ts_DataRole> list, RoleConverterFieldSetting settings)
        {
            // Lepo keeps roles marked PublishByLeporello and Placard keeps roles marked Publish;
            // any other filter value lets every role through.
            switch (settings.XmlSettings.Filter)
            {
                case CastFieldFilter.Lepo:
                    list = list.Where(l => l.PublishByLeporello);
                    break;
                case CastFieldFilter.Placard:
                    list = list.Where(l => l.Publish);
                    break;
            }

            if (settings.XmlSettings.UsePrintRole)
            {
                list = list.Where(r => r.Print == ts_CastPrint.IsPrintRole);
            }

            if (settings.XmlSettings.StarRoleFilter.HasValue)
            {
                list = list.Where(r => r.IsStarRole == settings.XmlSettings.StarRoleFilter.Value);
            }

            // A true value keeps only roles that have a required setup time offset; a false value
            // keeps only roles without one.
            if (settings.XmlSettings.HasSetupTimeFilter.HasValue)
            {
                list = list.Where(d => d.GetStartOffsetMinutes(DispoOption.RequiredSetupTime).HasValue == settings.XmlSettings.HasSetupTimeFilter.Value);
            }

            if (settings.XmlSettings.Module != ts_Module.UndefinedModule)
            {
                list = list.Where(r => r.OwnerGroup.Modul == settings.XmlSettings.Module);
            }

            // An empty OwnerGroupIds collection means no owner-group restriction.
            if (settings.XmlSettings.OwnerGroupIds.Count > 0)
            {
                list = list.Where(r => settings.XmlSettings.OwnerGroupIds.Contains(r.OwnerGroup.OwnerGroupId));
            }


            // Sorting by Pos happens only in this overload; the FieldConverterParameters overload
            // keeps the input order.
            return list.OrderBy(n => n.Pos).ToList();
        }

        /// <summary>
        /// Reads string-keyed options from Parameters. A missing or unparseable "Module" value
        /// becomes UndefinedModule, which disables the module filter.
        /// </summary>
        private static List<ts_DataRole> FilterRoles(IEnumerable<ts_DataRole> list, FieldConverterParameters parameters)
        {
            var filterString = parameters.Parameters.GetOrDefault("Module", (string)null);
            var moduleFilter = ConverterTools.GetEnumFromString<ts_Module>(filterString, ts_Module.UndefinedModule);
            if (moduleFilter != ts_Module.UndefinedModule)
            {
                list = list.Where(r => r.OwnerGroup.Modul == moduleFilter);
            }

            if (parameters.Parameters.TryGetValue("IsStarRole", out var starRoleFilterString))
            {
                // Only the exact string "1" counts as true; any other value that is present, such
                // as "0" or "yes", filters for non-star roles.
                var starRoleFilterValue = starRoleFilterString == "1";
                list = list.Where(c => c.IsStarRole == starRoleFilterValue);
            }

            if (parameters.Parameters.TryGetValue("HasSetupTime", out var setupTimeFilterString))
            {
                var setupTimeFilterValue = setupTimeFilterString == "1";
                list = list.Where(d => d.GetStartOffsetMinutes(DispoOption.RequiredSetupTime).HasValue == setupTimeFilterValue);
            }

            // The "OwnerGroup" value is resolved to cached owner groups by name through
            // EqualsAnyIC; when the lookup yields null, no owner-group restriction is applied.
            var filter = parameters.Parameters.GetOrDefault("OwnerGroup", (string)null);
            var groups = ts_evt.DataCache.GetDataByNames<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(filter, (g, s) => g.Name.EqualsAnyIC(s));
            if (groups != null)
            {
                list = list.Where(r => groups.Contains(r.OwnerGroup));
            }

            return list.ToList();
        }

        #endregion

        #region FUNC

        /// <summary>
        /// FieldConverterParameters is checked first. A RoleConverterFieldSetting is used only when
        /// its inner Settings is a RoleConverterFieldInnerSetting, and in that case roleGroupIds is
        /// captured in the returned closure. Every other case yields a function that returns an
        /// empty string.
        /// </summary>
        [NotNull]
        private Func<List<ts_DataRole>, string> GetValueFunction(IConverterFieldSetting parameter, HashSet<int> roleGroupIds)
        {
            if (parameter is FieldConverterParameters fieldParameters)
            {
                return GetValueFunction(fieldParameters);
            }

            if (parameter is RoleConverterFieldSetting { Settings: RoleConverterFieldInnerSetting basicCastSetting } settings)
            {
                return list => GetGroupedBasicCastValue(list, settings, roleGroupIds);
            }

            return _ => string.Empty;
        }


        /// <summary>
        /// Builds the primary groups. With ProductionPart grouping, roles are grouped by Production
        /// and each group gets a header converter that exposes production.* fields plus [Values],
        /// the rendered group text. Otherwise there is a single group with a null key and no header
        /// converter, so its text is emitted without PrimaryGroupingFormat.
        /// </summary>
        private string GetGroupedBasicCastValue(
            [CanBeNull] List<ts_DataRole> data,
            RoleConverterFieldSetting settings, 
            HashSet<int> roleGroupIds)
        {
            // Returns an empty string for a null or empty list before any converter is created.
            if (data == null || data.Count == 0)
                return string.Empty;

            IEnumerable<KeyValuePair<object, List<ts_DataRole>>> orderedBasicCast = null;
            Func<object, string, IConverter> headerConverterFunc = null;

            if (settings.XmlSettings.PrimaryGrouping == PrimaryRoleGrouping.ProductionPart)
            {
                orderedBasicCast = data.GroupBy(d => d.Production).ToDictionary(g => (object)g.Key, g => g.ToList());
                headerConverterFunc = (header, content) =>
                {
                    return new DynamicConverter<Tuple<ts_DataProduction, string>>(
                        new Tuple<ts_DataProduction, string>(header as ts_DataProduction, content),
                        string.Empty,
                        new Dictionary<string, Func<Tuple<ts_DataProduction, string>, IConverter>>(StringComparer.OrdinalIgnoreCase)
                        {
                            { "production.", (a) => new ProductionConverter(a.Item1) }
                        },
                        new DynamicConverterField<Tuple<ts_DataProduction, string>>[]
                        {
                            new ("Values", string.Empty, (fielddata, sett) => fielddata.Item2)
                        }
                    );
                };
            }
            else
            {
                orderedBasicCast = new KeyValuePair<object, List<ts_DataRole>>[]
                {
                    new (null, data)
                };
            }

            return CreateGroupedBasicCastString(settings, orderedBasicCast, headerConverterFunc, roleGroupIds);
        }

        /// <summary>
        /// Renders one primary group. With RoleType secondary grouping, the roles are split by role
        /// type and each part is rendered through SecondaryGroupingFormat (default "[Values]"),
        /// which can use roleType.* fields, [Values] and [sumGroupSize]. Without it, the whole
        /// group is rendered directly from the settings.
        /// </summary>
        private static string CreateBasicCastString(
            RoleConverterFieldSetting settings, 
            List<ts_DataRole> groupData,
            HashSet<int> roleGroupIds)
        {
            // Renders the roles through the field settings into dataString, then wraps that text
            // with the role type and the summed PersonCount. MoveNext positions the converter on
            // its single item before EvaluateString. For example, two roles with PersonCount 2 and
            // 3 give sumGroupSize "5".
            string GetRoleGroupString(
                ts_DataRoleType group, 
                IList<ts_DataRole> roles, 
                RoleConverterFieldSetting settings, 
                Func<ts_DataRoleType, string, int, IConverter> headerConverterFunc, 
                string format)
            {
                var dataConverter = new RoleConverter(roles);
                var dataString = ConverterTools.GetValueViaConverterFieldSetting(settings, dataConverter);
                var converter = headerConverterFunc(group, dataString, roles.Sum(n => n.PersonCount));
                converter.MoveNext();
                return converter.EvaluateString(format);
            }

            if (settings.XmlSettings.SecondaryGrouping == SecondaryRoleGrouping.RoleType)
            {
                var group = groupData.ToLookup(d => d.RoleType);

                var headerConverterFunc = new Func<ts_DataRoleType, string, int, IConverter>((header, data, personCount) => {
                    return new DynamicConverter<Tuple<ts_DataRoleType, string, int>>(
                        new Tuple<ts_DataRoleType, string, int>(header, data, personCount),
                        string.Empty,
                        new Dictionary<string, Func<Tuple<ts_DataRoleType, string, int>, IConverter>>(StringComparer.OrdinalIgnoreCase)
                        {
                            { "roleType.", (a) => new LeadingsteamConverter(a.Item1) }
                        },
                        new DynamicConverterField<Tuple<ts_DataRoleType, string, int>>[]
                        {
                            new ("Values", string.Empty, (fielddata, sett) => fielddata.Item2),
                            new ("sumGroupSize", string.Empty, (fielddata, sett) => fielddata.Item3.ToString())
                        }
                    );
                });

                string format = string.IsNullOrEmpty(settings.XmlSettings.SecondaryGroupingFormat) ? "[Values]" : settings.XmlSettings.SecondaryGroupingFormat;
                string separator = string.IsNullOrEmpty(settings.XmlSettings.SecondaryGroupingSeparator) ? string.Empty : settings.XmlSettings.SecondaryGroupingSeparator;
                string str = string.Empty;

                // With ShowEmptyRoleTypes and a non-empty ID set, iteration follows the cached
                // role types for those IDs rather than the roles. A lookup returns an empty
                // sequence for a key it lacks, so a type without roles is still rendered, with
                // empty Values and sumGroupSize "0".
                if (settings.XmlSettings.SecondaryGroupingShowEmptyRoleTypes && roleGroupIds != null && roleGroupIds.Count > 0)
                {
                    foreach (var roleType in ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataRoleType_C, ts_DataRoleType>(roleGroupIds))
                    {
                        var list = group[roleType].ToList();
                        
                        str = str.Add(GetRoleGroupString(roleType, list, settings, headerConverterFunc, format), separator);
                    }
                }
                else
                {
                    // Without that option, only role types that actually occur are rendered, in
                    // the order in which each first appears in groupData.
                    foreach (var secondary in group)
                    {
                        str = str.Add(GetRoleGroupString(secondary.Key, secondary.ToList(), settings, headerConverterFunc, format), separator);
                    }
                }

                return str;
            }

            // No secondary grouping: the whole primary group is rendered in one pass through the
            // field settings.
            var dataConverter = new RoleConverter(groupData.ToList());
            return ConverterTools.GetValueViaConverterFieldSetting(settings, dataConverter);
        }

        /// <summary>
        /// Joins the primary groups with PrimaryGroupingSeparator and skips groups with no roles.
        /// When a header converter exists, each group's text is placed into PrimaryGroupingFormat
        /// (default "[Values]"); otherwise the group text is appended as is.
        /// </summary>
        private string CreateGroupedBasicCastString(
            RoleConverterFieldSetting settings,
            IEnumerable<KeyValuePair<object, List<ts_DataRole>>> orderedBasicCast,
            [CanBeNull] Func<object, string, IConverter> headerConverterFunc,
            HashSet<int> roleGroupIds)
        {
            var format = string.IsNullOrEmpty(settings.XmlSettings.PrimaryGroupingFormat) ? "[Values]" : settings.XmlSettings.PrimaryGroupingFormat;
            var separator = string.IsNullOrEmpty(settings.XmlSettings.PrimaryGroupingSeparator) ? string.Empty : settings.XmlSettings.PrimaryGroupingSeparator;

            string str = string.Empty;
            foreach (var secondary in orderedBasicCast)
            {
                if (secondary.Value.Count > 0)
                {
                    var groupString = CreateBasicCastString(settings, secondary.Value, roleGroupIds);
                    if (headerConverterFunc != null)
                    {
                        var converter = headerConverterFunc(secondary.Key, groupString);
                        converter.MoveNext();
                        str = str.Add(converter.EvaluateString(format), separator);
                    }
                    else
                    {
                        str = str.Add(groupString, separator);
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// Handles the FieldConverterParameters output. "countonly" equal to "1" returns the role
        /// count in invariant culture, or "0" for a null list. Otherwise the per-role format comes
        /// from Format, falling back to the "data" parameter. With neither, the output is empty;
        /// the separator defaults to ", ".
        /// </summary>
        private Func<List<ts_DataRole>, string> GetValueFunction(FieldConverterParameters parameter)
        {
            if (parameter.Parameters.GetOrDefault("countonly") == "1")
            {
                return list => list?.Count.ToString(CultureInfo.InvariantCulture) ?? "0";
            }

            var dataFormat = !string.IsNullOrEmpty(parameter.Format) ? parameter.Format : parameter.Parameters.GetOrDefault("data");
            if (string.IsNullOrEmpty(dataFormat))
            {
                return (list) => string.Empty;
            }

            var separator = parameter.Parameters.GetOrDefault("separator");
            if (string.IsNullOrEmpty(separator))
            {
                separator = ", ";
            }

            return (list) =>
                    list != null
                        ? ConverterTools.GetEvaluateStringValue(
                            new RoleConverter(list), 
                            separator,
                            dataFormat)
                        : string.Empty;
        }
        #endregion

        #region DATAHELPER

        /// <summary>
        /// Role type IDs are matched against RoleTypeId. Category IDs are turned into strings and
        /// compared with the category Code, so ID 3 matches code "3". When both sets are null or
        /// empty, the result is a copy of all roles.
        /// </summary>
        private List<ts_DataRole> GetRoleData(IList<ts_DataRole> rolesI,
                                                        [CanBeNull] HashSet<int> leadingTeamIDs,
                                                        [CanBeNull] HashSet<int> leadingTeamAreaIDs)
        {
            IEnumerable<ts_DataRole> roles = rolesI;

            if (leadingTeamIDs != null && leadingTeamIDs.Count > 0)
            {
                roles = roles.Where((aa) => leadingTeamIDs.Contains(aa.RoleTypeId));
            }

            if (leadingTeamAreaIDs != null && leadingTeamAreaIDs.Count > 0)
            {
                roles = roles.Where((aa) => leadingTeamAreaIDs.Select((n) => n.ToString()).Contains(aa.RoleType.RoleTypeCategory.Code));
            }

            return roles.ToList();
        }

        /// <summary>
        /// A null result means no role type filter. Settings give their RoleTypeIds directly, while
        /// parameters resolve names from Item.
        /// </summary>
        [CanBeNull]
        private HashSet<int> GetLeadingTeamIDs(IConverterFieldSetting parameter)
        {
            if (parameter is FieldConverterParameters fieldParameters)
            {
                return GetLeadingTeamIds(fieldParameters);
            }

            if (parameter is RoleConverterFieldSetting basicCastSetting)
            {
                if (basicCastSetting.Settings is RoleConverterFieldInnerSetting settings)
                {
                    if (settings.RoleTypeIds == null || settings.RoleTypeIds.Count == 0)
                    {
                        return null;
                    }

                    return new HashSet<int>(settings.RoleTypeIds);
                }
            }

            return null;
        }

        [CanBeNull]
        private HashSet<int> GetLeadingTeamAreaIDs(IConverterFieldSetting parameter)
        {
            // Category filtering is available only through RoleConverterFieldSetting;
            // FieldConverterParameters never restrict by category.
            if (parameter is FieldConverterParameters)
            {
                return null;
            }

            if (parameter is RoleConverterFieldSetting basicCastSetting)
            {
                if (basicCastSetting.Settings is RoleConverterFieldInnerSetting settings)
                {
                    // No category filter is applied when RoleGroupCategories is null or empty.
                    if (settings.RoleGroupCategories == null || settings.RoleGroupCategories.Count == 0)
                    {
                        return null;
                    }

                    return new HashSet<int>(settings.RoleGroupCategories);
                }
            }

            return null;
        }

        /// <summary>
        /// Item holds role type short names separated by '|', so "A|B" yields "A" and "B". Spaces
        /// are removed from each cached ShortName before comparing. When nothing matches, the
        /// result is an empty set rather than null, and GetRoleData treats an empty set as no
        /// filter, so all roles pass.
        /// </summary>
        [CanBeNull]
        private HashSet<int> GetLeadingTeamIds(FieldConverterParameters parameter)
        {
            string item = parameter.Item;
            if (string.IsNullOrEmpty(item))
            {
                return null;
            }

            var leadingTeamNames = item.Split('|');
            return ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>()
                                .Where((t) => t.ShortName.Replace(" ", string.Empty).EqualsAnyIC(leadingTeamNames))
                                .Select((t) => t.RoleTypeId)
                                .ToHashSet();
        } 
        #endregion
    }
}
