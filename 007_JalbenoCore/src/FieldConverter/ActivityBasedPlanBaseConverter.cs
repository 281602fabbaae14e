/*
 * Turns a plan paired with a Zeitraum into report fields under the "plan." prefix, and offers a
 * nested "activities." converter for the plan's activity list. The name field reads the plan
 * directly. field1 to field5 pair the tuple's Zeitraum with one of the plan's text fields through
 * the period field type, and "period" emits a token instead of a value. The aggregate fields
 * summarise DisplayedActivities: the latest modification date and comma-joined lists of production
 * titles, stage names and activity type names. Both lookups are static, built once and shared by
 * all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public class ActivityBasedPlanBaseConverter : ConverterBase<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>
    {
        /// <summary>
        /// Case-insensitive by field name; a duplicate name would make the static constructor
        /// throw.
        /// </summary>
        static readonly Dictionary<string, IConverterField> m_fieldsLookup;
        /// <summary>
        /// Maps a sub-converter prefix to a factory that builds the nested converter from the same
        /// tuple.
        /// </summary>
        private static readonly Dictionary<string, Func<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>, IConverter>> m_subConverterLookup;

        static ActivityBasedPlanBaseConverter()
        {
            // The "period" entry reads Pattern from the lambda's second argument. With no pattern
            // it yields "[period]"; with the pattern dd.MM it yields "[period:dd.MM]", paired with
            // the tuple's Zeitraum.
            m_fieldsLookup = new IConverterField[]
                             {
                                 new DynamicConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "name",
                                     (a, b) => a.Item1.Name),

                                 new DynamicPeriodConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "field1",
                                     (con, b) =>
                                     new Tuple<Zeitraum, string>(con.Item2, con.Item1.Field1)),

                                 new DynamicPeriodConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "field2",
                                     (con, b) =>
                                     new Tuple<Zeitraum, string>(con.Item2, con.Item1.Field2)),

                                 new DynamicPeriodConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "field3",
                                     (con, b) =>
                                     new Tuple<Zeitraum, string>(con.Item2, con.Item1.Field3)),

                                 new DynamicPeriodConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "field4",
                                     (con, b) =>
                                     new Tuple<Zeitraum, string>(con.Item2, con.Item1.Field4)),

                                 new DynamicPeriodConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "field5",
                                     (con, b) =>
                                     new Tuple<Zeitraum, string>(con.Item2, con.Item1.Field5)),

                                 new DynamicPeriodConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "period",
                                     "-",
                                     (a, b) =>
                                     new Tuple<Zeitraum, string>(
                                         a.Item2,
                                         string.IsNullOrEmpty(b.Pattern) ?
                                         "[period]" :
                                         string.Format("[period:{0}]", b.Pattern))),

                                 new DynamicConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "activitieslatestmodified",
                                     (a,b) => GetLatestModified(a.Item1.DisplayedActivities)),

                                 new DynamicConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "productionnames",
                                     (a,b) => GetProductionTitles(a.Item1.DisplayedActivities)),

                                 new DynamicConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "stagenames",
                                     (a,b) => GetStageNames(a.Item1.DisplayedActivities)),

                                 new DynamicConverterField<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>>(
                                     "activitytypenames",
                                     (a,b) => GetActivityTypeNames(a.Item1.DisplayedActivities)),
                             }
                .ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

            m_subConverterLookup = new Dictionary<string, Func<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>, IConverter>>();
            // Only one sub-converter is registered, under the "activities." prefix.
            m_subConverterLookup.Add("activities.",
                                     settings =>
                                     {
                                         // A null tuple yields an EmptyConverter rather than
                                         // failing on settings.Item1.
                                         if (settings == null)
                                         {
                                             return new EmptyConverter();
                                         }

                                         // The permissions service is resolved from the container
                                         // on every call. The report settings receive only the
                                         // plan; the Zeitraum is not passed on.
                                         return new ActivityListConverter(
                                             new ActivityListReportSettings(
                                                 Dependency.Resolve<IPlanPermissionsSettingsService>(),
                                                 settings.Item1));
                                     }
                                    );
        }

        private static string GetActivityTypeNames(IList<ts_DataActivity> activities)
        {
            // Type names are projected, de-duplicated and sorted with the default string comparer
            // before joining with ", ". Types B, A, B give A then B. An activity with a null
            // ActivityType throws NullReferenceException.
            return activities.Select(a => a.ActivityType.Name).Distinct().OrderBy(n => n).JoinToString(", ");
        }

        private static string GetStageNames(IList<ts_DataActivity> activities)
        {
            // Stage values are used as they are, so their order follows that type's default
            // comparer.
            return activities.Select(a => a.Stage).Distinct().OrderBy(l => l).JoinToString(", ");
        }

        private static string GetProductionTitles(IList<ts_DataActivity> activities)
        {
            // Same pattern as the type names, and a null Production throws. Titles Tosca, Aida,
            // Tosca become Aida, Tosca before joining.
            return activities.Select(a => a.Production.Title).Distinct().OrderBy(t => t).JoinToString(", ");
        }

        private static string GetLatestModified(IList<ts_DataActivity> activities)
        {
            // Max over an empty sequence of DateTime values throws InvalidOperationException, so
            // an empty list yields an empty string instead.
            if (activities.Count == 0)
            {
                return string.Empty;
            }
            
            // Only the date part of the newest LastModified is kept, formatted with the current
            // culture's short date pattern.
            return activities.Max(act => act.LastModified).ToShortDateString();
        }

        public ActivityBasedPlanBaseConverter(Tuple<ts_DataActivityBasedPlanBase, Zeitraum> data)
            : base(data)
        {
        }

        /// <summary>
        /// A List argument binds to this overload rather than the IEnumerable one, because it is
        /// the more specific match.
        /// </summary>
        public ActivityBasedPlanBaseConverter([CanBeNull]IList<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>> data)
            : base(data)
        {
        }

        public ActivityBasedPlanBaseConverter([CanBeNull]IEnumerable<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "plan.";

        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        /// <summary>
        /// Exposes the shared sub-converter table to ConverterBase.
        /// </summary>
        public override Dictionary<string, Func<Tuple<ts_DataActivityBasedPlanBase, Zeitraum>, IConverter>> SubConverter => m_subConverterLookup;
    }
}
