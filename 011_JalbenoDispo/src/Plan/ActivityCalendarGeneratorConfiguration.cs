/*
 * Supplies the plan generator with everything it needs for an activity calendar plan: the document
 * builder, the settings pages, and the field metadata and report settings. Field metadata comes
 * from two converters held for the life of the instance: a special-fields converter whose names
 * carry its FieldNamePrefix, and an appointment converter. FindField and GetConditionType check
 * the special-fields converter first and fall back to the appointment converter. CreateNewSettings
 * turns the plan's stored day-based settings into a MasterPlanReportSettings for the requested
 * period.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils.Extensions;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Plan;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    [UsedImplicitly]
    public class ActivityCalendarGeneratorConfiguration : IActivityBasedPlanGeneratorConfiguration
    {
        #region Construction Crew

        private readonly IDocumentBuilder<ts_DataActivityBasedPlanBase> m_builder;
        private readonly IPlanPermissionsSettingsService m_planPermissionsSettingsService;
        private readonly MasterPlanSpecialFieldsConverter m_sfConv;
        private readonly AppointmentConverter m_appConv;

        public ActivityCalendarGeneratorConfiguration(IPlanPermissionsSettingsService planPermissionsSettingsService, ActivityCalendarDocumentBuilder builder)
        {
            m_builder = builder;
            m_planPermissionsSettingsService = planPermissionsSettingsService;
            // Both converters are built with null arguments and are used here only for field
            // names, descriptions, lookup and condition types. Each is advanced once with MoveNext
            // before any of those calls.
            m_sfConv = new MasterPlanSpecialFieldsConverter(null);
            m_sfConv.MoveNext();
            m_appConv = new AppointmentConverter(null, ts_DateTime.BaseDatePeriod, null);
            m_appConv.MoveNext();
        }

        #endregion

        public IDocumentBuilder<ts_DataActivityBasedPlanBase> GetBuilder()
        {
            return m_builder;
        }

        public string[] SettingsPages
        {
            get { return new[]
            {
                "GeneralPlanSettingsPage",
                "GeneralPlanFilterPage",
                "FontSetupPage",
                "HighlightChangesPage",
                "PageSetupPage",
                "TimeSettingsPage",
                "PlanColumnsSettingsPage",
                "ProductionPlanSettingsPage",
                "ActivityCalendarSettingsPage"
            }; }
        }
        /// <summary>
        /// Plans that are not activity calendars get no controls. WithLockedSettings always comes
        /// first. For example, WithProductionFilter false, ShowMultiProductionFilter true and
        /// ShowVariantFilter true yield WithLockedSettings, ActivityBasedProductionGenreSettings,
        /// AlternativeSettings.
        /// </summary>
        public string[] GetSettingsControlNames(ts_DataActivityBasedPlanBase plan)
        {
            var p = plan as ts_DataActivityCalendar;
            if (p == null)
                return Array.Empty<string>();

            List<string> r = new List<string>()
            {
                "WithLockedSettings"
            };
            if (p.ActivityCalendarSettings.WithProductionFilter || p.ActivityCalendarSettings.ShowMultiProductionFilter)
            {
                r.Add("ActivityBasedProductionGenreSettings");

                // The production plan control needs the single production filter itself, not just
                // the multi filter, and the cast check must not be disabled.
                if (p.ActivityCalendarSettings.WithProductionFilter && !p.ActivityCalendarSettings.DisableCastCheck)
                {
                    r.Add("ActivityBasedProductionPlanSettings");
                }
            }

            if (p.ActivityCalendarSettings.ShowVariantFilter)
            {
                r.Add("AlternativeSettings");
            }

            return r.ToArray();
        }

        /// <summary>
        /// Special-field names are stored with the converter's prefix so they stay apart from
        /// appointment field names. Appointment names go in as they are. Dictionary.Add throws if
        /// the two sources produce the same key.
        /// </summary>
        public IDictionary<string, string> GetFieldNames()
        {
            Dictionary<string, string> r = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in ((IConverter)m_sfConv).GetFieldNamesAndDescriptions())
            {
                r.Add($"{m_sfConv.FieldNamePrefix}{item.Key}", item.Value);
            }

            foreach (KeyValuePair<string, string> item in ((IConverter)m_appConv).GetFieldNamesAndDescriptions())
            {
                r.Add(item.Key, item.Value);
            }

            return r;
        }

        [CanBeNull]
        public IConverterField FindField(string contentPath)
        {
            // String.Replace strips every occurrence of the prefix, so "<prefix>Name" becomes
            // "Name" before the lookup. A path without the prefix is passed through unchanged.
            var name = contentPath.Replace(m_sfConv.FieldNamePrefix, string.Empty);
            var fi = m_sfConv.FindField(name);
            if (fi != null)
                return fi;

            // Only reached when the special-fields converter knows no such field. The result is
            // null if neither converter does.
            name = contentPath.Replace(m_appConv.FieldNamePrefix, string.Empty);
            fi = m_appConv.FindField(name);
            return fi;
        }

        [CanBeNull]
        public Type GetConditionType(string contentPath)
        {
            var name = contentPath.Replace(m_sfConv.FieldNamePrefix, string.Empty);
            var t = m_sfConv.GetConditionType(name);
            if (t == null)
            {
                name = contentPath.Replace(m_appConv.FieldNamePrefix, string.Empty);
                t = m_appConv.GetConditionType(name);
            }
            return t;
        }

        /// <summary>
        /// The plan must be a day-based activity plan, or the cast throws. When no status names are
        /// stored, the passed plan itself is changed to hold "master". This happens before the
        /// names are resolved into statuses.
        /// </summary>
        [CanBeNull]
        public object CreateNewSettings(ts_DataActivityBasedPlanBase plan, Zeitraum period)
        {
            var p = (ts_DataDayBasedActivityPlanBase) plan;
            if (p.DayBasedActivityPlanSettings.StatusNames.Count == 0)
            {
                p.DayBasedActivityPlanSettings.StatusNames.Add("master");
            }

            var r = new MasterPlanReportSettings(p, m_planPermissionsSettingsService)
            {
                Period = period,
                Status = TreeViewHelper.GetActivityStatusByNames(p.DayBasedActivityPlanSettings.StatusNames, false),
                Subscriptions = TreeViewHelper.GetSubscriptionsByNames(p.DayBasedActivityPlanSettings.Subscriptions),
                WithFreeSale = TreeViewHelper.ContainsFeeSaleSubscription(p.DayBasedActivityPlanSettings.Subscriptions)
            };

            // With highlighting on, changes are marked relative to the point already saved in
            // SavedChangesSince.
            if (p.DayBasedActivityPlanSettings.HighlightChanges)
            {
                r.ChangesSince = r.SavedChangesSince;
            }

            return r;
        }

        public string GetFilterSummary(ts_DataPlanColumn column)
        {
            return string.Empty;
        }
    }
}
