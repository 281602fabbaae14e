/*
 * Connects the production plan to the activity-based plan generator. It hands out the plan
 * builder, the settings page and control names, and field names and lookups, and it creates the
 * execution settings for a run. Field names, field lookups and condition types are delegated to
 * one ProductionConverter created without data. Per-plan choices are read from a
 * ts_DataProductionPlan, and any other plan type gets no controls and no settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Plan;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    [UsedImplicitly]
    public class ProductionPlanGeneratorConfiguration : IActivityBasedPlanGeneratorConfiguration
    {
        private readonly ProductionPlan m_builder;
        private readonly ProductionConverter m_conv;

        /// <summary>
        /// The converter gets no data and the base date period. It is advanced once here, before
        /// any lookup method delegates to it.
        /// </summary>
        public ProductionPlanGeneratorConfiguration(ProductionPlan builder)
        {
            m_builder = builder;
            m_conv = new ProductionConverter(null, ts_DateTime.BaseDatePeriod);
            m_conv.MoveNext();
        }

        public IDocumentBuilder<ts_DataActivityBasedPlanBase> GetBuilder()
        {
            return m_builder;
        }

        /// <summary>
        /// Fixed page names in the order given; a new array is built on every access.
        /// </summary>
        public string[] SettingsPages => new[] { "ProductionPlanGeneralSettingsPage", "ProductionPlanFilterPage", "ProductionPlanColumnsSettingsPage", "FontSetupPage", "PageSetupPage" };

        /// <summary>
        /// Adds control names in the order genre, stage, variant for each filter the plan shows, so
        /// a plan showing genre and variant filters gets two names.
        /// </summary>
        public string[] GetSettingsControlNames(ts_DataActivityBasedPlanBase plan)
        {
            if (plan is not ts_DataProductionPlan productionPlan)
            {
                return Array.Empty<string>();
            }
            var list = new List<string>();
            if (productionPlan.ShowGenreFilter)
            {
                list.Add("ActivityBasedProductionGenreSettings");
            }
            if (productionPlan.ShowStageFilter)
            {
                list.Add("StageSettings");
            }
            if (productionPlan.ShowVariantFilter)
            {
                list.Add("VariantSettings");
            }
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
        /// Builds execution settings for the period from the plan's stored genre, stage, owner
        /// group, status and variant names and from the seasons overlapping the period. Returns
        /// null for any other plan type.
        /// </summary>
        [CanBeNull]
        public object CreateNewSettings(ts_DataActivityBasedPlanBase plan, Zeitraum period)
        {
            ts_DataProductionPlan productionPlan = plan as ts_DataProductionPlan;
            if (productionPlan == null)
            {
                return null;
            }
            var settings = new ProductionPlanExecutionSettings(productionPlan)
            {
                Period = period,
                Genres = productionPlan.Genres.GetGenresByNames(false),
                Stages = productionPlan.Stages.GetStagesByNames(false, false),
                StageCaption = TreeViewHelper.GetStageCaption(productionPlan.Stages, true, Jalbeno.DataClasses.Properties.Resources.TreeViewHelper_GetAllStageCaption, false),
                ProductionFilter =
                {
                    OwnerGroups = productionPlan.OwnerGroups.GetGroupsByNames(false),
                    Seasons = ts_DataSeason_C.GetOverlappingSeasons(period),
                    Period = period
                }
            };
            // These flags set how the filters are offered. With both shown, neither is exclusive
            // and the plan's default decides whether the production filter is used. With only one
            // shown, that one is exclusive, and a genre-only plan also preselects the genre
            // filter.
            if (productionPlan.ShowGenreFilter && productionPlan.ShowProductionFilter)
            {
                settings.OnlyGenreFilter = false;
                settings.OnlyProductionFilter = false;
                settings.UseProductionFilter = productionPlan.DefaultProductionFilter;
            }
            else if (!productionPlan.ShowGenreFilter && productionPlan.ShowProductionFilter)
            {
                settings.OnlyGenreFilter = false;
                settings.OnlyProductionFilter = true;
            }
            else if (productionPlan.ShowGenreFilter && !productionPlan.ShowProductionFilter)
            {
                settings.OnlyGenreFilter = true;
                settings.PreselectGenreFilter = true;
                settings.OnlyProductionFilter = false;
            }
            else
            {
                settings.OnlyGenreFilter = false;
                settings.OnlyProductionFilter = false;
            }
            // Without season filtering, the plan's activity type categories restrict productions.
            // With it, the period is not applied when filtering productions by activities and no
            // categories are set here.
            if (!productionPlan.FilterBySeasons)
            {
                settings.ProductionFilter.ActivityTypeCategories = productionPlan.ActivityTypeCategories;
            }
            else
            {
                settings.ProductionFilter.DoNotUsePeriodForProductionFilterByActivities = true;
            }
            settings.ProductionFilter.WithInactive = productionPlan.WithOld;
            settings.ProductionFilter.ActivityStatus = productionPlan.ActivityStatusNames.GetActivityStatusByNames(true);
            // Jokers are included for every plan, while inactive productions follow the plan's
            // WithOld flag.
            settings.ProductionFilter.WithJoker = true;
            settings.ProductionFilter.ActivityVariants = productionPlan.ActivityVariantNames.GetActivityVariantByNames();
            return settings;
        }

        /// <summary>
        /// Always empty, whatever the column.
        /// </summary>
        public string GetFilterSummary(ts_DataPlanColumn column)
        {
            return string.Empty;
        }
    }
}
