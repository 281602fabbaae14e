/*
 * Holds a tour's inventory items, filled once at construction. A private loader collection with a
 * TourId filter runs the query, and the list copies its items.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>The inventory items of a tour, with the tour as Parent.</summary>
    public class TourInventoryList : List<ts_DataTourInventoryItem>
    {
        public TourInventoryList(ts_DataTour parent)
        {
            Parent = parent;
            // A new tour has no stored items, so no query runs. Because the list is filled only
            // here, rows stored later are not picked up.
            if (!parent.IsNew) AddRange(new ItemLoader(parent.Connection ?? ts_evt.aktConnection, parent.TourId));
        }

        public ts_DataTour Parent { get; }

        private sealed class ItemLoader : ts_DataBase_C<ts_DataTourInventoryItem>
        {
            public ItemLoader(TsDBA connection, int tourId) : base(connection, new TourItems(tourId), null) { }
        }

        private sealed class TourItems : ts_DataFilter
        {
            private readonly int m_tourId;
            public TourItems(int tourId) { m_tourId = tourId; }
            protected internal override void Apply(ts_Query q) => q.Equal("TourId", m_tourId);
        }
    }
}
