using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The fields of a column's body or footer.</summary>
    public class PlanColumnContentCollection : List<ts_DataPlanColumnContent>
    {
        private readonly ts_DataPlanColumn m_column;
        private readonly bool m_footer;

        public PlanColumnContentCollection(ts_DataPlanColumn column, bool footer)
        {
            m_column = column;
            m_footer = footer;
        }

        /// <summary>Appends a field printing the converter path, sorted after the others (steps of 5).</summary>
        public ts_DataPlanColumnContent Add(string contentPath)
        {
            var content = new ts_DataPlanColumnContent(m_column, contentPath) { Sort = Count == 0 ? 0 : this.Max(n => n.Sort) + 5 };
            content.Settings.IsFooter = m_footer;
            Add(content);
            return content;
        }
    }
}
