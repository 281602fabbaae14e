using System;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>Selects the tours whose dates touch the period from Start to End (each optional).</summary>
    public class TourFilter : ts_DataFilter
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (Start.HasValue) q.Where(q.C("End") + " >= " + q.P(Start.Value.Date));
            if (End.HasValue) q.Where(q.C("Start") + " <= " + q.P(End.Value.Date));
            q.OrderBy = q.C("Start") + ", " + q.C("TourId");
        }
    }
}
