/*
 * A filter that limits a query to rows whose column holds one of the given values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses
{
    /// <summary>Selects the rows whose column holds one of the values.</summary>
    internal sealed class ColumnFilter : ts_DataFilter
    {
        private readonly string m_column;
        private readonly object[] m_values;

        public ColumnFilter(string column, IEnumerable<object> values)
        {
            m_column = column;
            // Copies the values, so later changes to the source do not change the filter.
            m_values = values.ToArray();
        }

        protected internal override void Apply(ts_Query query) => query.In(m_column, m_values);
    }
}
