/*
 * Configures the plan generator for activity list plans. It exposes the list document builder, a
 * fixed set of settings pages, and the settings controls that the plan's own filter switches call
 * for. Field names, field lookup and condition types all pass straight through to one activity
 * list converter, created once in the constructor. CreateNewSettings maps the plan's stored
 * ActivitySettings onto the filter of a new ActivityListReportSettings for the requested period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils.Extensions;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Plan;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    [UsedImplicitly]
    public class ActivityListGeneratorConfiguration : IActivityBasedPlanGeneratorConfiguration
    {
        #region Construction Crew

        private readonly IPlanPermissionsSettingsService m_planPermissionsSettingsService;
        private readonly ActivityListDocumentBuilder m_builder;
        private readonly IConverter m_conv;

        public ActivityListGeneratorConfiguration(IPlanPermissionsSettingsService planPermissionsSettingsService, ActivityListDocumentBuilder builder)
        {
            m_builder = builder;
            m_planPermissionsSettingsService = planPermissionsSettingsService;
            // The converter is created with null and zero arguments and serves only field
            // metadata. MoveNext is called once before it is used.
            m_conv = ActivityPlanTools.CreateActivityListConverter(null, 0, null, null, null);
            m_conv.MoveNext();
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
                "ActivityListMainPage",
                "FontSetupPage",
                "ActivityListFilterPage",
                "HighlightChangesPage",
                "PageSetupPage",
                "ActivityListColumnsSettingsPage",
                "CastComparisionSettingsPage"
            }; }
        }
        /// <summary>
        /// Non-list plans get an empty array. Each enabled filter adds its control in a fixed
        /// order, and WithLockedSettings is always appended last. For example, HighlightChanges
        /// plus ShowStageFilter yields HighlightChangesSettings, StageSettings, WithLockedSettings.
        /// </summary>
        public string[] GetSettingsControlNames(ts_DataActivityBasedPlanBase plan)
        {
            var list = new List<string>();

            var p = plan as ts_DataActivityPlan;
            if (p == null)
                return Array.Empty<string>();

            if (p.ActivitySettings.HighlightChanges)
            {
                list.Add("HighlightChangesSettings");
            }
            if (p.ActivitySettings.ShowActivityCategorieFilter)
            {
                list.Add("ActivityTypeSettings");
            }
            if (p.ActivitySettings.ShowProductionGenreFilter)
            {
                list.Add("ActivityBasedProductionGenreSettings");
            }
            // As in the calendar and master plan, this control is added only when the cast check
            // is enabled.
            if (p.ActivitySettings.OnlyProductionFilter && !p.ActivitySettings.DisableCastCheck)
            {
                list.Add("ActivityBasedProductionPlanSettings");
            }
            if (p.ActivitySettings.ShowSubscriptionFilter)
            {
                list.Add("SubscriptionSettings");
            }
            if (p.ActivitySettings.ShowStageFilter)
            {
                list.Add("StageSettings");
            }
            if (p.ActivitySettings.ShowVariantFilter)
            {
                list.Add("AlternativeSettings");
            }

            list.Add("WithLockedSettings");

            return list.ToArray();
        }

        public IDictionary<string, string> GetFieldNames()
        {
            return m_conv.GetFieldNamesAndDescriptions();
        }

        [CanBeNull]
        public IConverterField FindField(string contentPath)
        {
            return m_conv.FindField(contentPath);
        }

        [CanBeNull]
        public Type GetConditionType(string contentPath)
        {
            return m_conv.GetConditionType(contentPath);
        }

        /// <summary>
        /// Returns null for plans that are not activity lists, so callers must handle a null
        /// result.
        /// </summary>
        [CanBeNull]
        public object CreateNewSettings(ts_DataActivityBasedPlanBase plan, Zeitraum period)
        {
            ts_DataActivityPlan p = plan as ts_DataActivityPlan;
            if (p == null)
                return null;

            var r = new ActivityListReportSettings(m_planPermissionsSettingsService)
            {
                Plan = plan,
                ActivityFilter =
                {
                    Period = period,
                    Genre = TreeViewHelper.GetGenresByNames(p.ActivitySettings.Genres, false),
                    Stages = TreeViewHelper.GetStagesByNames(p.ActivitySettings.Stages, false, false),
                    Categories = TreeViewHelper.GetAuffTypesByNames(p.ActivitySettings.ActivityCategories, false, false), 
                    StageRehearsalTypes = TreeViewHelper.GetStageRehearsalActivityTypes(p.ActivitySettings.ActivityCategories),
                    OwnerGroups = TreeViewHelper.GetGroupsByNames(p.ActivitySettings.OwnerGroups, false),
                    Sort = p.ActivitySettings.Sorting,
                    Subscriptions = TreeViewHelper.GetSubscriptionsByNames(p.ActivitySettings.Subscriptions),
                    WithFreeSale = TreeViewHelper.ContainsFeeSaleSubscription(p.ActivitySettings.Subscriptions),
                    Status = TreeViewHelper.GetActivityStatusByNames(p.ActivitySettings.StatusNames, true),
                    WithNoPresseText = !p.ActivitySettings.UsePressfilter,
                    NotLinkedTypes = TreeViewHelper.GetAuffTypesByNames(p.ActivitySettings.NotLinkedActivityCategories, false, false)
                },
                WithLocked = true
            };

            if (p.ActivitySettings.HighlightChanges)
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
