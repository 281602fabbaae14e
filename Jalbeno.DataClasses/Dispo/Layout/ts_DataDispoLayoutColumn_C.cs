/*
 * Reads layout columns from the database, for a connection alone, by a column's key, or for one
 * layout. The layout case passes a private filter that narrows the query to that layout's id and
 * orders the rows.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Layout
{
    public class ts_DataDispoLayoutColumn_C : ts_DataBase_C<ts_DataDispoLayoutColumn>
    {
        public ts_DataDispoLayoutColumn_C(TsDBA connection) : base(connection) { }
        public ts_DataDispoLayoutColumn_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The columns of a layout, in their order.</summary>
        public ts_DataDispoLayoutColumn_C(TsDBA connection, ts_DataDispoLayout layout) : base(connection, new LayoutFilter(layout.DispoLayoutId), null) { }

        private sealed class LayoutFilter : ts_DataFilter
        {
            private readonly int m_layoutId;
            public LayoutFilter(int layoutId) { m_layoutId = layoutId; }
            protected internal override void Apply(ts_Query q)
            {
                q.Equal("DispoLayoutId", m_layoutId);
                // Orders by Sort, then by the column's key, so columns with equal Sort still come
                // back in a fixed order.
                q.OrderBy = q.C("Sort") + ", " + q.C("DispoLayoutColumnId");
            }
        }
    }
}
