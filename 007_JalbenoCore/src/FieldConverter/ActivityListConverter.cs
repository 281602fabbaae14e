/*
 * Turns ActivityListReportSettings into report fields that summarise the activity filter:
 * categories, genres, stages and subscriptions. It also registers factories that build
 * sub-converters for production, document and period data under dotted prefixes, plus one direct
 * sub-converter for the plan. All tables are static and are filled once in the static constructor.
 * Every factory accepts null settings and then builds its converter around null or default data
 * instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public class ActivityListConverter : ConverterBase<ActivityListReportSettings>
    {
        /// <summary>
        /// Each field returns an empty string when its filter part is null, but all of them
        /// dereference ActivityFilter, so the filter itself must be set. Categories are joined by
        /// ", " using their Name, and subscriptions by "/". Genres and stages return the prebuilt
        /// GenreCaption and StageCaption whenever the matching filter list is non-null.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields = new List<IConverterField>
                                                                            {
                                                                                    new DynamicConverterField<ActivityListReportSettings>("activityTypes", (a, b) => a.ActivityFilter.Categories == null ? string.Empty : a.ActivityFilter.Categories.JoinToString(", ", true, t => t.Name)),
                                                                                    new DynamicConverterField<ActivityListReportSettings>("genres", (a, b) => a.ActivityFilter.Genre != null ? a.GenreCaption : string.Empty),
                                                                                    new DynamicConverterField<ActivityListReportSettings>("stages", (a, b) => a.ActivityFilter.Stages != null ? a.StageCaption : string.Empty),
                                                                                    new DynamicConverterField<ActivityListReportSettings>("subscriptions",
                                                                                                                                          (a, b) =>
                                                                                                                                          a.ActivityFilter.Subscriptions != null
                                                                                                                                          ? a.ActivityFilter.Subscriptions.JoinToString("/")
                                                                                                                                          : string.Empty),
                                                                            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Keys end in a dot, so they mark a name prefix rather than a whole field name.
        /// </summary>
        private static readonly Dictionary<string, Func<ActivityListReportSettings, IConverter>> m_subConverter = new Dictionary<string, Func<ActivityListReportSettings, IConverter>>();

        static ActivityListConverter()
        {
            // With null settings, a ProductionConverter is built with no production and the base
            // period. With no productions in the filter, an EmptyConverter is used. Otherwise only
            // the first production is used, with the filter's period, so a filter with three
            // productions reports only the first.
            m_subConverter.Add("production.",
                               a => a == null
                                            ? new ProductionConverter((ts_DataProduction)null, ts_DateTime.BaseDatePeriod)
                                            : a.ActivityFilter.Productions == null || !a.ActivityFilter.Productions.Any()
                                                  ? new EmptyConverter(string.Empty)
                                                  : new ProductionConverter(a.ActivityFilter.Productions.First(), a.ActivityFilter.Period));
            // Present settings get a fresh, default CommonDocumentData, and null settings pass
            // null instead.
            m_subConverter.Add("document.", (settings) => settings != null ? new CommonDocumentDataConverter(new CommonDocumentData()) : new CommonDocumentDataConverter(null));
            // Falls back to a new, default Zeitraum when settings are null.
            m_subConverter.Add("period.", (settings) => settings != null ? new PeriodConverter(settings.Period) : new PeriodConverter(new Framework.Tools.Zeitraum()));

            // Pairs the plan with the report period in one Tuple. For null settings, the null is
            // cast to the tuple type so the compiler selects that constructor overload.
            m_directSubConverterList = new List<Func<ActivityListReportSettings, IConverter>> { a =>a!=null? new ActivityBasedPlanBaseConverter(Tuple.Create(a.Plan, a.Period)): new ActivityBasedPlanBaseConverter((Tuple<ts_DataActivityBasedPlanBase, Zeitraum>)null)
                                                                                                };
        }

        public ActivityListConverter(ActivityListReportSettings data)
            : base(data)
        {
        }

        public override Dictionary<string, Func<ActivityListReportSettings, IConverter>> SubConverter => m_subConverter;
        public override string FieldNamePrefix => "activityListSpecial";

        public override Dictionary<string, IConverterField> Fields => m_fields;

        /// <summary>
        /// Readonly, yet assignable because it is set in the static constructor.
        /// </summary>
        private static readonly List<Func<ActivityListReportSettings, IConverter>> m_directSubConverterList;

        protected override List<Func<ActivityListReportSettings, IConverter>> DirectSubConverter => m_directSubConverterList;
    }
}
