using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The columns of a plan layout.</summary>
    public class PlanColumnCollection : List<ts_DataPlanColumn>
    {
        private readonly ts_DataPlanLayout m_plan;

        public PlanColumnCollection(ts_DataPlanLayout plan) { m_plan = plan; }

        /// <summary>Appends a column with the header, sorted after the others (steps of 5).</summary>
        public ts_DataPlanColumn Add(string header)
        {
            var column = new ts_DataPlanColumn { Plan = m_plan, ColumnHeader = header, Sort = Count == 0 ? 0 : this.Max(n => n.Sort) + 5 };
            Add(column);
            return column;
        }
    }
}
