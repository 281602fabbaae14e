/*
 * Exposes production data to templates: most fields read the production directly, while the date,
 * count and list fields read its activities inside the converter's period. Those activities are
 * queried on first use per production and kept in a per-instance cache that all period-bound
 * fields share, so one query serves firstActivity, lastActivity, premiere, performanceCount and
 * activities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Exposes a production under the "production." prefix. The period limits the activities the
    /// period-bound fields ("activities", "firstActivity", "lastActivity") look at.
    /// </summary>
    public class ProductionConverter : ConverterBase<ts_DataProduction>
    {
        private readonly Zeitraum m_period;
        /// <summary>
        /// Built per instance, not static, because its lambdas call GetActivities and so use this
        /// instance's period and cache.
        /// </summary>
        private readonly Dictionary<string, IConverterField> m_fields;
        /// <summary>
        /// Filled by GetActivities and never cleared, so a converter keeps the activities it first
        /// loaded for each production.
        /// </summary>
        private readonly Dictionary<ts_DataProduction, IList<ts_DataActivity>> m_activities = new Dictionary<ts_DataProduction, IList<ts_DataActivity>>();

        public ProductionConverter() : this((ts_DataProduction)null) { }

        public ProductionConverter([CanBeNull] ts_DataProduction data) : this(data, ts_DateTime.BaseDatePeriod) { }

        public ProductionConverter([CanBeNull] ts_DataProduction data, Zeitraum period) : base(data)
        {
            m_period = period;
            m_fields = CreateFields();
        }

        /// <summary>A missing period means no restriction (the base date period).</summary>
        public ProductionConverter([CanBeNull] ts_DataProduction data, Zeitraum? period) : this(data, period ?? ts_DateTime.BaseDatePeriod) { }

        /// <summary>
        /// A list of productions shares one period and one cache, with each production getting its
        /// own entry.
        /// </summary>
        public ProductionConverter([CanBeNull] IList<ts_DataProduction> data, Zeitraum? period = null) : base(data)
        {
            m_period = period ?? ts_DateTime.BaseDatePeriod;
            m_fields = CreateFields();
        }

        public override string FieldNamePrefix => "production.";

        /// <summary>
        /// The activities field filters nothing, since its predicate is always true, and for a null
        /// production it gives a converter over no activity.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fields;

        /// <summary>The production's activities in the period, by date; loaded once per production.</summary>
        private IList<ts_DataActivity> GetActivities([CanBeNull] ts_DataProduction production)
        {
            // A null production gives an empty list without a query, so the dates stay empty,
            // performanceCount is 0 and nothing is cached.
            if (production == null)
                return new List<ts_DataActivity>(0);
            if (!m_activities.TryGetValue(production, out var list))
            {
                // Sorting by start makes FirstOrDefault and LastOrDefault the earliest and latest
                // activity, and premiere the earliest one whose type is in the premiere category.
                list = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(m_period) { Production = production })
                    .OrderBy(a => a.Period.Start).ToList();
                m_activities[production] = list;
            }
            return list;
        }

        /// <summary>
        /// performanceCount counts only activities whose type is flagged as performance; activities
        /// without a type are skipped by it and by premiere.
        /// </summary>
        private Dictionary<string, IConverterField> CreateFields()
        {
            // Keys ignore case; "name" is an obsolete alias that reads the same title as "title".
            return new IConverterField[]
            {
                new DynamicNumberConverterField<ts_DataProduction>("id", p => p.ProductionId, "0"),
                new DynamicStringConverterField<ts_DataProduction>("title", p => p.Title),
                new DynamicStringConverterField<ts_DataProduction>("name", p => p.Title) { Obsolete = new ObsoleteAttribute("use title") },
                new DynamicStringConverterField<ts_DataProduction>("originalTitle", p => p.OriginalTitle),
                new DynamicStringConverterField<ts_DataProduction>("code", p => p.ProductionCode),
                new DynamicStringConverterField<ts_DataProduction>("genre", p => p.Genre?.Name),
                new DynamicStringConverterField<ts_DataProduction>("ownerGroup", p => p.OwnerGroup?.Name),
                new DynamicStringConverterField<ts_DataProduction>("seasons", p => string.Join(", ", p.Seasons.OrderBy(s => s.Start).Select(s => s.Name))),
                new DynamicDateTimeConverterField<ts_DataProduction>("firstActivity", p => GetActivities(p).FirstOrDefault()?.Period.Start),
                new DynamicDateTimeConverterField<ts_DataProduction>("lastActivity", p => GetActivities(p).LastOrDefault()?.Period.Start),
                new DynamicDateTimeConverterField<ts_DataProduction>("premiere", p => GetActivities(p).FirstOrDefault(a => a.ActivityType?.Category == ActivityTypeCategory.Premiere)?.Period.Start),
                new DynamicNumberConverterField<ts_DataProduction>("performanceCount", p => GetActivities(p).Count(a => a.ActivityType != null && a.ActivityType.IsPerformance), "0"),
                new DynamicListConverterField<ts_DataProduction, ts_DataActivity, ActivityConverter>("activities",
                    GetActivities,
                    (p, activities) => p == null ? new ActivityConverter((ts_DataActivity)null) : new ActivityConverter(activities.ToList()),
                    (a, strings) => true),
            }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
        }
    }
}
