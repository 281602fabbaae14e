/*
 * Loads tour cost entries: either all of them, or those of one tour through a private filter.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Tours
{
    public class ts_DataTourCost_C : ts_DataBase_C<ts_DataTourCost>
    {
        public ts_DataTourCost_C(TsDBA connection) : base(connection, false) { }

        /// <summary>The costs on the tour's cost unit dated within the tour.</summary>
        public ts_DataTourCost_C(TsDBA connection, ts_DataTour tour) : base(connection, new TourCostFilter(tour), null) { }

        private sealed class TourCostFilter : ts_DataFilter
        {
            /// <summary>
            /// The tour whose cost unit and dates Apply reads.
            /// </summary>
            private readonly ts_DataTour m_tour;
            public TourCostFilter(ts_DataTour tour) { m_tour = tour; }
            protected internal override void Apply(ts_Query q)
            {
                q.Equal("CostUnitId", m_tour.CostUnitId);
                // BETWEEN is inclusive, so costs dated on the tour's first or last day are
                // included.
                q.Where($"{q.C("Date")} BETWEEN {q.P(m_tour.StartDate)} AND {q.P(m_tour.EndDate)}");
                // Ordering by key after date keeps entries of the same day in a fixed order.
                q.OrderBy = q.C("Date") + ", " + q.C("Id");
            }
        }
    }
}
