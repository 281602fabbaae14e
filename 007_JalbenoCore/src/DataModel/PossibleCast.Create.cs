namespace Jalbeno.Core.DataModel
{
    using System.Collections.Generic;
    using System.Linq;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.DataClasses.Plan;
    using Jalbeno.Framework.Annotations;

    public partial class PossibleCast
    {
        /// <summary>
        /// The possible casts of each activity, by the comparison type: its casts, or the basic casts of the seasons
        /// (of the selection) for its production parts, or both. Only the comparison persons count; without them the
        /// persons cast in the production's activities or basic cast (all activities' persons without production).
        /// </summary>
        public static IDictionary<ts_DataActivity, IList<ICast>> CreatePossibleCasts(IList<ts_DataActivity> activities, IEnumerable<ts_DataSeason> seasons,
            [CanBeNull] IList<ts_DataPerson> comparisonPersons, CastComparisionType compType, [CanBeNull] ts_DataProduction production, bool withSecretCast,
            BasicCastSelection basicCastSelection)
        {
            var basicCasts = compType == CastComparisionType.Cast
                ? new List<ts_DataBasicCast>()
                : new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter
                {
                    Seasons = seasons.ToList(),
                    BasicCasts = basicCastSelection == BasicCastSelection.None ? null : basicCastSelection
                }).ToList();
            var basicCastDict = basicCasts.GroupBy(n => n.Role.ProductionId).ToDictionary(n => n.Key, n => n.ToList());
            var comparisonIds = comparisonPersons != null
                ? comparisonPersons.Select(n => n.PersonId).ToHashSet()
                : production == null
                    ? activities.SelectMany(a => a.Cast).Select(c => c.PersonId).ToHashSet()
                    : activities.Where(a => a.ProductionId == production.ProductionId).SelectMany(a => a.Cast).Select(c => c.PersonId)
                        .Concat(basicCasts.Where(b => b.Role.ProductionId == production.ProductionId).Select(b => b.PersonId)).ToHashSet();
            return activities.ToDictionary(a => a, a => GetPossibleCast(a, compType, basicCastDict, comparisonIds, withSecretCast));
        }
    }
}
