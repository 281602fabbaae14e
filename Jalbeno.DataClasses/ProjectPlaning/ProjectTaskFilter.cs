using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>Selects the project tasks of the productions that touch the period (each set part narrows).</summary>
    public class ProjectTaskFilter : ts_DataFilter
    {
        public DatePeriod? Period { get; set; }
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        /// <summary>Tasks of the variant or of none.</summary>
        public ts_DataVariant Variant { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (Productions != null) q.In("ProductionId", Productions.Select(n => n.ProductionId));
            if (Period is DatePeriod p)
                q.Where($"{q.C("StartDateTime")} < {q.P(p.End.ToDateTime().AddDays(1))} AND {q.C("EndDateTime")} >= {q.P(p.Start.ToDateTime())}");
            if (Variant != null) q.Where($"{q.C("VariantId")} IS NULL OR {q.C("VariantId")} = {q.P(Variant.VariantId)}");
        }
    }
}
