/*
 * Configures the plan generator for master plans. It provides the master plan document builder,
 * its settings pages and settings controls, field metadata and report settings. Field lookups go
 * first to a special-fields converter whose names carry its FieldNamePrefix, then to an
 * appointment converter. Both are created once and advanced with MoveNext in the constructor.
 * CreateNewSettings builds MasterPlanReportSettings limited to the master variant.
 * GetFilterSummary turns a plan column's category and stage filters into a readable caption.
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
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    [UsedImplicitly]
    public class ActivityPlanGeneratorConfiguration : IActivityBasedPlanGeneratorConfiguration
    {
        #region Construction Crew

        private readonly IPlanPermissionsSettingsService m_planPermissionsSettingsService;
        private readonly MasterPlanDocumentBuilder m_builder;
        private readonly MasterPlanSpecialFieldsConverter m_sfConv;
        private readonly AppointmentConverter m_appConv;

        public ActivityPlanGeneratorConfiguration(IPlanPermissionsSettingsService planPermissionsSettingsService, MasterPlanDocumentBuilder builder)
        {
            m_builder = builder;
            m_planPermissionsSettingsService = planPermissionsSettingsService;
            // The converters get null arguments and are used only for field names, descriptions,
            // lookup and condition types.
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
                "FontSetupPage",
                "GeneralPlanFilterPage",
                "GeneralPlanSettingsPage",
                "HighlightChangesPage",
                "PageSetupPage",
                "PlanColumnsSettingsPage",
                "ProductionPlanSettingsPage",
                "TimeSettingsPage"
            }; }
        }
        /// <summary>
        /// Non-master plans get no controls. WithLockedSettings always comes first. Unlike the
        /// calendar, a master plan with HighlightChanges also gets HighlightChangesSettings.
        /// </summary>
        public string[] GetSettingsControlNames(ts_DataActivityBasedPlanBase plan)
        {
            var p = plan as ts_DataMasterPlan;
            if (p == null)
                return Array.Empty<string>();

            List<string> r = new List<string>()
            {
                "WithLockedSettings"
            };
            if (p.MasterPlanSettings.WithProductionFilter || p.MasterPlanSettings.ShowMultiProductionFilter)
            {
                r.Add("ActivityBasedProductionGenreSettings");
                
                if (p.MasterPlanSettings.WithProductionFilter && !p.MasterPlanSettings.DisableCastCheck)
                {
                    r.Add("ActivityBasedProductionPlanSettings");
                }
            }
            if (p.MasterPlanSettings.HighlightChanges)
            {
                r.Add("HighlightChangesSettings");
            }
            if (p.MasterPlanSettings.ShowVariantFilter)
            {
                r.Add("AlternativeSettings");
            }

            return r.ToArray();
        }

        public IDictionary<string, string> GetFieldNames()
        {
            // Special-field keys are prefixed and appointment keys are not. Dictionary.Add throws
            // on a duplicate key.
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
            // Replace removes every occurrence of the prefix before the lookup. The appointment
            // converter is asked only when the special-fields converter finds nothing, and the
            // result is null if neither has the field.
            var name = contentPath.Replace(m_sfConv.FieldNamePrefix, string.Empty);
            var fi = m_sfConv.FindField(name);
            if (fi != null)
                return fi;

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

        [CanBeNull]
        public object CreateNewSettings(ts_DataActivityBasedPlanBase plan, Zeitraum period)
        {
            ts_DataMasterPlan p = plan as ts_DataMasterPlan;
            if (p == null)
                return null;

            if (p.DayBasedActivityPlanSettings.StatusNames.Count == 0)
            {
                p.DayBasedActivityPlanSettings.StatusNames.Add("master");
            }

            // The filter starts with no persons and only the master variant. Statuses are resolved
            // with true here, while the calendar passes false.
            MasterPlanReportSettings r = new MasterPlanReportSettings(p, m_planPermissionsSettingsService)
            {
                Period = period,
                Status = TreeViewHelper.GetActivityStatusByNames(p.DayBasedActivityPlanSettings.StatusNames, true),
                Persons = new List<ts_DataPerson>(0),
                Subscriptions = TreeViewHelper.GetSubscriptionsByNames(p.DayBasedActivityPlanSettings.Subscriptions),
                WithFreeSale = TreeViewHelper.ContainsFeeSaleSubscription(p.DayBasedActivityPlanSettings.Subscriptions),
                Variants = new[] { ts_DataVariant_C.GetMasterVariant() }
            };

            // The switch comes from MasterPlanSettings, while statuses and subscriptions come from
            // DayBasedActivityPlanSettings.
            if (p.MasterPlanSettings.HighlightChanges)
            {
                r.ChangesSince = r.SavedChangesSince;
            }

            return r;
        }

        /// <summary>
        /// Columns without activities return only the no-activity resource text. Otherwise the
        /// summary holds the category captions, then the stage text, each joined through the Add
        /// extension with its own separator. The result is empty when neither filter has a caption.
        /// </summary>
        public string GetFilterSummary([NotNull] ts_DataPlanColumn column)
        {
            string r = string.Empty;
            if (column.IsColumnWithoutActivities)
                return Properties.Resources.ActivityPlanGeneratorConfiguration_GetFilterSummary_NoActivity;

            string cat = TreeViewHelper.GetActivityTypesCaptions(column.CategoryNodes, string.Empty);
            if (!string.IsNullOrEmpty(cat))
            {
                r = r.Add(cat, " / ");
            }

            string stage = TreeViewHelper.GetStageCaption(column.StageNodes, false, string.Empty);
            if (!string.IsNullOrEmpty(stage))
            {
                // NegateLocationFilter chooses the "all stages except" format over the plain
                // stages format. The stage caption is inserted into the chosen format with
                // string.Format.
                string s = column.NegateLocationFilter
                    ? Properties.Resources.ActivityPlanGeneratorConfiguration_AllStagesExeptOf
                    : Properties.Resources.ActivityPlanGeneratorConfiguration_Stages;
                r = r.Add(string.Format(s, stage), " | ");
            }

            return r;
        }
    }
}
