/*
 * Loads orders and, in bulk, their positions. PreLoadPositions gathers the ids of the loaded
 * stored orders, reads all their positions with one IN query through LoadPositions and gives each
 * order its share; ts_DataOrder.Positions calls LoadPositions with a single id when nothing was
 * preloaded.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.CostManagement;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataOrder_C : ts_DataBase_C<ts_DataOrder>
    {
        public ts_DataOrder_C(TsDBA connection) : base(connection, false) { }
        public ts_DataOrder_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataOrder_C(TsDBA connection, OrderFilter filter) : base(connection, filter, null) { }

        /// <summary>Reads the positions of all loaded orders in one query and hands each order its own.</summary>
        public void PreLoadPositions()
        {
            // New orders have no stored positions, so they are left out of the query and their
            // lists are not touched.
            var orders = this.Where(n => !n.IsNew).ToList();
            if (orders.Count == 0) return;
            var positions = LoadPositions(Connection, orders.Select(n => n.OrderId)).ToLookup(n => n.OrderId);
            // An order without rows gets an empty list from the lookup, which still marks it as
            // loaded, so Positions won't query again.
            foreach (var order in orders) order.Positions = positions[order.OrderId].ToList();
        }

        internal static IList<ts_DataOrderPos> LoadPositions(TsDBA connection, IEnumerable<int> orderIds) => new PositionLoader(connection, orderIds);

        private sealed class PositionLoader : ts_DataBase_C<ts_DataOrderPos>
        {
            public PositionLoader(TsDBA connection, IEnumerable<int> orderIds) : base(connection, new OrderIds(orderIds), null) { }
        }

        private sealed class OrderIds : ts_DataFilter
        {
            private readonly int[] m_ids;
            /// <summary>
            /// Duplicate ids are removed before the IN list is built.
            /// </summary>
            public OrderIds(IEnumerable<int> ids) { m_ids = ids.Distinct().ToArray(); }
            protected internal override void Apply(ts_Query q) => q.In("OrderId", m_ids);
        }
    }
}
