/*
 * Supplies contract activities to the activity converter field base. It gathers the activities of
 * every production reachable from the contract's engagements for the contract's period. It can
 * then narrow them to a set of activity types, and then keep or drop the activities cast for the
 * contract itself. Both base-class hooks funnel into GetActivies, so the categories from settings
 * and the types from field parameters go through the same pipeline. The result is always a
 * distinct list ordered by start.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    ///     Overwrites ActivitiyConverterFieldBase to work with contract conversion
    /// </summary>
    public class ContractActivityConverterField : ActivityConverterFieldBase<ContractConverterModel>
    {
        /// <summary>
        ///     Type of casting, which can be used
        /// </summary>
        public enum CastBy
        {
            CastIndependent,

            CastByContractPersone,

            NotCastByContractPerson
        }

        /// <summary>
        /// Chooses the cast step in GetActivies; the parameterless constructor leaves it at the
        /// enum default, CastIndependent, so no cast lookup runs.
        /// </summary>
        private readonly CastBy m_castedBy;

        /// <summary>
        ///     Constructor
        /// </summary>
        public ContractActivityConverterField() : base("activities")
        {
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="castedBy">Different filter for field</param>
        public ContractActivityConverterField(string fieldName, CastBy castedBy = CastBy.CastIndependent) :
            base(fieldName)
        {
            m_castedBy = castedBy;
        }

        protected override IEnumerable<ts_DataActivity> GetActivitiesBySettings
            ([NotNull] ContractConverterModel data, ActivityConverterFieldInnerSetting innerSetting,
             ActivityFilter af)
        {
            // Only the filter's categories narrow the result here; a null category list leaves
            // every activity type in.
            return GetActivies(data.Data, af.Categories);
        }

        protected override IEnumerable<ts_DataActivity> GetActivitiesByFieldConverterParameter([NotNull]
                                                                                                ContractConverterModel
                                                                                                    data,
                                                                                                [NotNull]
                                                                                                ActivityFieldParameter
                                                                                                    activityFieldParameter)
        {
            return GetActivies(data.Data, GetActivityTypes(activityFieldParameter));
        }

        private IEnumerable<ts_DataActivity> GetActivies([NotNull] ts_DataContract data,
                                                         IEnumerable<ts_DataActivityType> activityTypeFilter = null)
        {
            // Could get a big list of activities according to the query resultion
            var activities = data
                             .ContractEngagements
                             .Where(n => n.GetProduction() != null)
                             .Select(n => n.GetProduction())
                             .SelectMany(n => n.GetActivitiesByPeriod(data.Period).Activities);
            // Null means keep every type, whereas an empty filter removes all activities; the
            // filter is copied into a hash set so each membership test is a lookup instead of a
            // scan.
            if (activityTypeFilter != null)
            {
                var activityTypesSet = activityTypeFilter.ToHashSet();
                activities = activities.Where(n => activityTypesSet.Contains(n.ActivityType));
            }

            if (m_castedBy != CastBy.CastIndependent)
            {
                var ctx = ts_evt.aktConnection;
                var castEnumerable =
                    new ts_DataCast_C(ctx,
                                      new CastFilter(activities) { ContractsOrPerson = new[] { data } },
                                      null).Select(n => n.Activity);
                if (m_castedBy == CastBy.CastByContractPersone)
                {
                    activities = castEnumerable;
                }
                else if (m_castedBy == CastBy.NotCastByContractPerson)
                {
                    // Except removes every activity cast for this contract: with activities A
                    // (start 9:00), B (10:00) and C (8:00) and only A cast, this branch ends as C,
                    // B after the final ordering, while CastByContractPersone would yield just A.
                    activities = activities.Except(castEnumerable);
                }
            }

            // Distinct drops activities reached through more than one engagement or production,
            // and ToList runs the deferred query once so callers do not repeat the lookups on each
            // enumeration.
            return activities.Distinct().OrderBy(n => n.Start).ToList();
        }

        public override string Description => string.Empty;
    }
}
