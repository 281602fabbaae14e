using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Selects productions by the seasons they are played in; inactive (played out) ones only when asked for.</summary>
    public class ProductionFilter : ts_DataFilter
    {
        public IEnumerable<ts_DataSeason> Seasons { get; set; }
        public bool WithInactive { get; set; } = true;

        protected internal override void Apply(ts_Query q)
        {
            if (Seasons != null)
            {
                var ids = Seasons.Select(n => n.SeasonId).Distinct().ToList();
                string S(string c) => q.C(c, "ProductionInSeasons", "ProductionInSeason", "ProductionsInSeasons");
                q.Where(ids.Count == 0 ? "FALSE"
                    : $"{q.C("ProductionId")} IN (SELECT {S("ProductionId")} FROM {q.T("ProductionInSeasons", "ProductionInSeason", "ProductionsInSeasons")} WHERE {S("SeasonId")} IN ({string.Join(", ", ids.Select(n => q.P(n)))}))");
            }
            if (!WithInactive) q.Where($"{q.C("InactiveDate")} IS NULL OR {q.C("InactiveDate")} > CURRENT_DATE");
            q.OrderBy = $"{q.C("Title")}, {q.C("ProductionId")}";
        }
    }
}
