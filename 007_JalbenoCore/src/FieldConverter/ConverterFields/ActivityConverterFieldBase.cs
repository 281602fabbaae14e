/*
 * Turns the activities attached to a data object of type T into the text of a converter field.
 * GetValue supports two kinds of configuration. With an ActivityConverterFieldSetting, the
 * subclass fetches activities through GetActivitiesBySettings, FilterActivitiesBySettings narrows
 * them, and the inner setting's output style renders the result. With FieldConverterParameters,
 * the parameters are parsed into an ActivityFieldParameter, the subclass fetches activities
 * through GetActivitiesByFieldConverterParameter, and pipe-separated filter tokens narrow them.
 * The result is then rendered as a count, a date list or an evaluated string. Subclasses provide
 * the activity retrieval and may handle extra filter tokens by overriding FilterActivities.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.Framework;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Aspose;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.Framework.Extensions;
    using Jalbeno.Framework.Tools;
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
    using Jalbeno.Core.FieldConverter.ConverterFields.Base;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.Core.InversionOfControl;
    using Jalbeno.Core.Properties;

    public abstract class ActivityConverterFieldBase<T> : ConverterFieldBase<T> where T : class
    {
        /// <summary>
        /// The appointment service is only read in list output with a grouping configured, so the
        /// resolve happens at most once and only on that path.
        /// </summary>
        private readonly Lazy<IAppointmentService> m_appointmentService;
        /// <summary>
        /// Set once by the constructor and returned unchanged by Name.
        /// </summary>
        private readonly string m_fieldName;

        /// <summary>
        /// Parsed form of FieldConverterParameters built by ConvertParameter; it is passed by value
        /// to the subclass and the filter and output steps.
        /// </summary>
        protected struct ActivityFieldParameter
        {
            [CanBeNull]
            public string DataFormat { get; set; }

            [CanBeNull]
            public string ActivityTypeShortName { get; set; }

            /// <summary>
            /// When true, the Distinct join option is added in GetEvaluatedValue, so repeated
            /// output values appear once.
            /// </summary>
            public bool DistinctOutput;

            /// <summary>
            /// Pipe-separated tokens such as "first", "last", "ispublic"; tokens that are not
            /// recognised are passed on to FilterActivities.
            /// </summary>
            public string Filter;

            /// <summary>
            /// The output modes are checked in a fixed order: CountOnly wins over AsDateList, which
            /// wins over AsDateTimeList; with none set, the evaluated string is returned.
            /// </summary>
            public bool CountOnly { get; set; }

            public bool AsDateList { get; set; }

            public bool AsDateTimeList { get; set; }

            public string Separator { get; set; }

            public string DaySeparator { get; set; }

            public string GroupSeparator { get; set; }

            /// <summary>
            /// Also used as the date-time format for AsDateTimeList, where an empty value falls
            /// back to DataFormat.
            /// </summary>
            public string DayFormat { get; set; }

            public string MonthFormat { get; set; }

            public string GroupFormat { get; set; }
        }

        /// <summary>
        /// Called from GetValue; the filter is whatever ActivityFilter was found in the settings
        /// dictionary and is null when none was supplied.
        /// </summary>
        protected abstract IEnumerable<ts_DataActivity> GetActivitiesBySettings([NotNull]T data, [NotNull]ActivityConverterFieldInnerSetting activityConverterFieldSetting, [CanBeNull]ActivityFilter filter);

        /// <summary>
        /// Called from GetValueConfiguredByFieldConverterParameters before the token filter is
        /// applied; the order it returns decides what "first" and "last" pick.
        /// </summary>
        protected abstract IEnumerable<ts_DataActivity> GetActivitiesByFieldConverterParameter([NotNull]T data, ActivityFieldParameter activityFieldParameter);

        protected ActivityConverterFieldBase([NotNull]string fieldName)
        {
            m_fieldName = fieldName;
            m_appointmentService = new Lazy<IAppointmentService>(() => Dependency.Resolve<IAppointmentService>()); // das Resolve verzögern, da es im Konstruktor optional vorm InversionOfControl-Init benutzt wird.

        }

        public override string Name
        {
            get
            {
                return m_fieldName;
            }
        }

        public override string Description
        {
            get
            {
                return Resources.ActivityConverterField_Description;
            }
        }

        public override Type SettingsType
        {
            get
            {
                return typeof(ActivityConverterFieldSetting);
            }
        }

        public override PreloadSection? DataToPreload
        {
            get
            {
                return PreloadSection.Activities;
            }
        }

        public override Type WordSettingsType
        {
            get
            {
                return typeof(ActivityWordConverterFieldSetting);
            }
        }

        [CanBeNull]
        protected static IList<ts_DataActivityType> GetActivityTypes(ActivityFieldParameter afp)
        {
            IList<ts_DataActivityType> result = null;
            if (string.IsNullOrEmpty(afp.ActivityTypeShortName) == false)
            {
                var activityTypeNames = afp.ActivityTypeShortName.Split('|');
                // remove the blanks for backward-compatibility on field-name settings with blanks
                result = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(at => ((at.ShortName.EqualsAnyIC(activityTypeNames)) || (at.ShortName.Replace(" ", String.Empty).EqualsAnyIC(activityTypeNames)))).ToList();
            }
            // Returns null both when no short name was given and when nothing matched; the caller
            // cannot tell these two cases apart.
            return result == null || result.Count == 0 ? null : result;
        }

        /// <summary>
        /// Each non-empty list in the inner setting adds one more condition that must also hold,
        /// and empty lists add no restriction; apart from the stage step, the conditions are built
        /// lazily.
        /// </summary>
        protected static IEnumerable<ts_DataActivity> FilterActivitiesBySettings(
            [NotNull]ActivityConverterFieldInnerSetting innerSetting, IEnumerable<ts_DataActivity> activities)
        {
            // Runs first, on the complete list, so the premiere or first performance is still
            // present when the stage is chosen.
            if (innerSetting.OnlyStageRehearsal) // auf die Bühne der Premiere bzw. der ersten Aufführung einschränken
                activities = OnlyStageRehearsal(activities.ToList());
            if (innerSetting.ActivityTypeCategories.Count > 0)
            {
                activities = activities.Where(act => innerSetting.ActivityTypeCategories.Contains(act.ActivityType.ActivityTypeCategory));
            }
            if (innerSetting.Categories.Count > 0)
            {
                activities = activities.Where(act => innerSetting.Categories.Contains(act.ActivityType.Category));
            }
            if (innerSetting.ActivityTypes.Count > 0)
            {
                activities = activities.Where(act => innerSetting.ActivityTypes.Contains(act.ActivityType.ActivityTypeId));
            }
            if (innerSetting.ProductionTypes.Count > 0)
            {
                // The genres are resolved once, outside the lambda, instead of once per activity.
                var productionTypes = TreeViewHelper.GetGenresByNames(innerSetting.ProductionTypes, false); // one call with DB-access
                activities = activities.Where(act => productionTypes.Contains(act.Production.Genre));
            }
            if (innerSetting.Stages.Count > 0)
            {
                // Stages are resolved once by name; activities are kept when their Stage is
                // contained in that list.
                IList<ts_DataLocation> stages = TreeViewHelper.GetStagesByNames(innerSetting.Stages, false, false);
                activities = activities.Where(act => stages.Contains(act.Stage));
            }
            return activities;
        }

        /// <summary>
        /// Applies the tokens from left to right; the type filters narrow the sequence, and
        /// first/last only set flags that are applied after all tokens.
        /// </summary>
        protected IEnumerable<ts_DataActivity> FilterActivitiesByActivityFieldParameter(
            IEnumerable<ts_DataActivity> activities, ActivityFieldParameter activityFieldParameter, T data)
        {
            var filter = activityFieldParameter.Filter;
            if (string.IsNullOrEmpty(filter))
            {
                return activities;
            }
            // Whichever of first or last appears first in the token list wins; for "last|first",
            // isLast stays true and "first" is ignored.
            bool isFirst = false;
            bool isLast = false;

            var filterList = filter.Split('|');
            foreach (var item in filterList)
            {
                if (item.EqualsIC("first"))
                {
                    if (isLast == false)
                    {
                        isFirst = true;
                    }
                    continue;
                }
                if (item.EqualsIC("last"))
                {
                    if (isFirst == false)
                    {
                        isLast = true;
                    }
                    continue;
                }
                if (item.EqualsIC("firstperformance"))
                {
                    // Keeps performances and premieres and then behaves like "first", unless
                    // "last" was already seen.
                    activities = activities.Where(a => a.ActivityType.IsPerformance || a.ActivityType.IsPremiere);
                    if (isLast == false)
                    {
                        isFirst = true;
                    }
                    continue;
                }
                if (item.EqualsIC("ispublic"))
                {
                    activities = activities.Where(a => a.ActivityType.IsPublic);
                    continue;
                }
                if (item.EqualsIC("isperformance"))
                {
                    activities = activities.Where(a => a.ActivityType.IsPerformance);
                    continue;
                }
                if (item.EqualsIC("isrehearsal"))
                {
                    // The rehearsal token selects activity types flagged IsInternal.
                    activities = activities.Where(a => a.ActivityType.IsInternal);
                    continue;
                }
                if (item.EqualsIC("islikeperformance"))
                {
                    activities = activities.Where(a => a.ActivityType.IsLikePerformance);
                    continue;
                }

                // "filter¯stuffname_with_arguments_divided_by_¯"
                activities = FilterActivities(activities, item, data);
            }
            // Because first/last are applied after every filter token, "first|ispublic" returns
            // the first public activity, not the first activity overall.
            if (isFirst)
            {
                var activity = activities.FirstOrDefault();
                // Yields an empty array or a single-element array, never null.
                return activity == default(ts_DataActivity) ? new ts_DataActivity[0] : new[] { activity };
            }
            if (isLast)
            {
                var activity = activities.LastOrDefault();
                return activity == default(ts_DataActivity) ? new ts_DataActivity[0] : new[] { activity };
            }
            return activities;
        }

        /// <summary>
        /// Hook for tokens that the base class does not recognise; the base version returns the
        /// sequence unchanged, so unknown tokens have no effect.
        /// </summary>
        [NotNull]
        protected virtual IEnumerable<ts_DataActivity> FilterActivities([NotNull] IEnumerable<ts_DataActivity> activities, string filterValue
            , T data)
        {
            return activities;
        }

        #region Hilfsmethoden
        [NotNull]
        private static IEnumerable<ts_DataActivity> OnlyStageRehearsal([NotNull]IList<ts_DataActivity> activities)
        {
            ts_DataActivity premiereAct = activities.OrderBy(act => act.Date).FirstOrDefault(act => act.ActivityType.IsPremiere && act.Stage.Locality == ts_DataLocation.ts_Locality.Internal);
            if (premiereAct == null)
            {
                premiereAct = activities.OrderBy(act => act.Date).FirstOrDefault(act => act.ActivityType.IsPerformance && act.Stage.Locality == ts_DataLocation.ts_Locality.Internal);
            }
            if (premiereAct != null)
            {
                var instanceInQuestion = premiereAct.Stage;
                return activities.Where(act => act.Stage == instanceInQuestion);
            }
            // With neither an internal premiere nor an internal performance, every activity is
            // dropped, so the field renders empty.
            return new ts_DataActivity[0];
        }
        #endregion

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // A null data object renders as an empty string before any setting is looked at.
            if (data == null)
                return string.Empty;
            var ac_setting = parameter as ActivityConverterFieldSetting;
            if (ac_setting != null)
            {
                ActivityFilter filter = null;
                if (settingsDictionary != null)
                {
                    // The filter is looked up under the type's simple name, "ActivityFilter"; a
                    // missing key or a value of another type leaves filter null.
                    settingsDictionary.TryGetValue(typeof(ActivityFilter).Name, out var filterObject);
                    filter = filterObject as ActivityFilter;
                }
                var activityConverterFieldSetting = (ActivityConverterFieldInnerSetting)ac_setting.Settings;
                var activities = GetActivitiesBySettings(data, activityConverterFieldSetting, filter);
                activities = FilterActivitiesBySettings(activityConverterFieldSetting, activities);
                // Materialised once here, because the output step reads the list several times
                // (Count, First, Last).
                if (activities != null)
                {
                    return GetValueConfiguredByActivityConverterFieldSetting(activities.ToList(), ac_setting);
                }
                return string.Empty;
            }
            // Any parameter that is neither setting type renders as an empty string.
            var fcp = parameter as FieldConverterParameters;
            if (fcp == null)
            {
                return string.Empty;
            }
            return GetValueConfiguredByFieldConverterParameters(data, fcp);
        }

        private string GetValueConfiguredByFieldConverterParameters([NotNull] T data, [NotNull] FieldConverterParameters parameters)
        {
            var afp = ConvertParameter(parameters);
            // schritt 1: alle Aktivitäten zum Objekt holen
            var activities = GetActivitiesByFieldConverterParameter(data, afp);
            // schritt 2: mit dem Filter die Aktivitäten bestenfalls eingrenzen (first, last) 
            var filteredActivities = FilterActivitiesByActivityFieldParameter(activities, afp, data);
            // Only a null sequence gives an empty result here; an empty sequence still reaches the
            // output modes, so CountOnly renders "0".
            if (filteredActivities == null)
            {
                return string.Empty;
            }
            if (afp.CountOnly)
                return filteredActivities.Count().ToString(CultureInfo.InvariantCulture);
            if (afp.AsDateList)
                return ts_Tools.DateListToString(filteredActivities.Select(a => a.Date),
                    afp.DaySeparator, afp.GroupSeparator, null, afp.DayFormat, afp.MonthFormat, afp.GroupFormat);
            if (afp.AsDateTimeList)
            {
                var format = string.IsNullOrEmpty(afp.DayFormat) ? afp.DataFormat : afp.DayFormat;
                return ts_Tools.DateTimeListToString(filteredActivities.Select(a => a.Start),
                    afp.DaySeparator, afp.GroupSeparator, null, format);
            }

            // schritt 4: ggf. Ergebnis auswerten mit dem AktivitätsKonverter
            return GetEvaluatedValue(afp, filteredActivities.ToArray());
        }

        private static string GetEvaluatedValue(ActivityFieldParameter afp, IList<ts_DataActivity> filteredActivities)
        {
            ActivityConverter activityConverter = new ActivityConverter(filteredActivities);
            var joinOptions = JoinToStringOptions.RemoveEmpty | JoinToStringOptions.DecodeWhitespaceCodes;
            if (afp.DistinctOutput)
                joinOptions = joinOptions | JoinToStringOptions.Distinct;

            string seperator = string.IsNullOrEmpty(afp.Separator) ? ", " : afp.Separator;
            var valueFormat = afp.DataFormat;
            return ConverterTools.GetEvaluateStringValue(activityConverter, seperator, valueFormat, joinOptions);
        }

        private static ActivityFieldParameter ConvertParameter([NotNull] FieldConverterParameters para)
        {
            return new ActivityFieldParameter
            {
                ActivityTypeShortName = para.Item,
                DataFormat = para.Format,
                Filter = para.Parameters.GetOrDefault("filter"),
                DistinctOutput = (para.Parameters.ContainsKey("distinctoutput") && para.Parameters["distinctoutput"] == "1") || (para.Parameters.ContainsKey("disctinctoutput") && para.Parameters["disctinctoutput"] == "1"),
                CountOnly = para.Parameters.ContainsKey("countonly") && para.Parameters["countonly"] == "1",
                AsDateList = para.Parameters.ContainsKey("asdatelist") && para.Parameters["asdatelist"] == "1",
                AsDateTimeList = para.Parameters.ContainsKey("asdatetimelist") && para.Parameters["asdatetimelist"] == "1",
                Separator = para.Parameters.GetOrDefault("separator"),
                DaySeparator = para.Parameters.GetOrDefault("dayseparator"),
                GroupSeparator = para.Parameters.GetOrDefault("groupseparator"),
                DayFormat = para.Parameters.GetOrDefault("dayformat"),
                GroupFormat = para.Parameters.GetOrDefault("groupFormat"),
                MonthFormat = para.Parameters.GetOrDefault("monthFormat"),
            };
        }

        [NotNull]
        private string GetValueConfiguredByActivityConverterFieldSetting(
            [NotNull] IList<ts_DataActivity> activityList, [NotNull]ActivityConverterFieldSetting setting)
        {
            var innerSetting = (ActivityConverterFieldInnerSetting)setting.Settings;

            if (activityList.Count == 0)
            {
                return string.Empty;
            }
            ActivityConverter activityConverter = null;
            switch (innerSetting.OutputStyle)
            {
                case ListOutputFunction.First:
                    // First and Last use the list order supplied by the subclass and the filters,
                    // not a date sort.
                    activityConverter = new ActivityConverter(activityList.First());
                    break;
                case ListOutputFunction.Last:
                    activityConverter = new ActivityConverter(activityList.Last());
                    break;
                case ListOutputFunction.List:
                    // With a grouping configured, each group renders as header + values + footer,
                    // and the groups are joined with GroupSeperator; if the grouping cannot be
                    // resolved, the plain list output below is used.
                    if (setting.XmlSetting.Grouping != null)
                    {
                        var appointmentService = m_appointmentService.Value;
                        var grouping = appointmentService.GetAppointmentGrouping(setting.XmlSetting.Grouping);
                        if (grouping != null)
                        {
                            var output = string.Empty;
                            var result = appointmentService.GroupAppointments(activityList, grouping);
                            foreach (var group in result)
                            {
                                var converter = grouping.GetConverter(group.Key, group);
                                // Moves the group converter onto its first item so that the header
                                // and footer formats evaluate against that item.
                                converter.MoveNext();
                                var ac = new ActivityConverter(group.Select(a => a as ts_DataActivity));
                                var value = converter.EvaluateString(setting.XmlSetting.GroupHeaderFormat);
                                value += ConverterTools.GetValueViaConverterFieldSetting(setting, ac);
                                value += converter.EvaluateString(setting.XmlSetting.GroupFooterFormat);
                                output = output.Add(value, setting.XmlSetting.GroupSeperator);
                            }
                            return output;
                        }
                    }
                    activityConverter = new ActivityConverter(activityList);
                    // For Distinct output, the separator is temporarily set to "~" so the rendered
                    // values can be split apart. The original separator is then restored and the
                    // values are rejoined without duplicates. For example, "A~B~A" becomes "A, B"
                    // when the separator is ", ".
                    var savedSeperator = setting.Seperator;
                    if (setting.XmlSetting.Distinct)
                    {
                        setting.Seperator = "~";
                    }
                    var rawString = ConverterTools.GetValueViaConverterFieldSetting(setting, activityConverter);
                    if (setting.XmlSetting.Distinct)
                    {
                        var dirty = rawString.Split(new[] { setting.Seperator }, StringSplitOptions.RemoveEmptyEntries);
                        // Restoring here keeps the caller's setting object unchanged after
                        // rendering.
                        setting.Seperator = savedSeperator;
                        rawString = dirty.JoinToString(ConverterTools.DecodeWhitespaceCodes(setting.Seperator), JoinToStringOptions.Distinct);
                    }
                    return rawString;
                case ListOutputFunction.Count:
                    // Unlike the parameter path, this count is formatted with the current culture.
                    return activityList.Count.ToString();
                case ListOutputFunction.TimeSpan:
                    // Uses the Date of the first and last list entries in short date format, for
                    // example "start - end".
                    return string.Format("{0} - {1}", activityList.First().Date.ToShortDateString(), activityList.Last().Date.ToShortDateString());
                case ListOutputFunction.Period:
                    // Splits the length of the period into whole weeks and leftover days; 17 days
                    // gives weeks 2 and days 3, each formatted with its abbreviation. Zero parts
                    // are omitted, so a period of 0 days renders as an empty string.
                    Zeitraum inSettingsDefiniert = new Zeitraum(activityList.First().Date, activityList.Last().Date);
                    int weeks = (int)(inSettingsDefiniert.NumDays / 7);
                    int days = (int)(inSettingsDefiniert.NumDays - (weeks * 7));
                    var output_period = string.Empty;
                    if (weeks > 0) output_period += string.Format(ActivityConverterField_SR.AbbreviationOfWeeks, weeks);
                    if (days > 0) output_period += string.Format(ActivityConverterField_SR.AbbreviationOfDays, days);
                    return output_period;
            }
            // Reached by First and Last, which set activityConverter, and by any output style not
            // handled above, for which the converter is still null.
            return ConverterTools.GetValueViaConverterFieldSetting(setting, activityConverter);
        }
    }
}
