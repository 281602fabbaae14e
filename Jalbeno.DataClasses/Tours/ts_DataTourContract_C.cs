/*
 * Loads tour memberships (ToursContracts rows): all of them, the members of one tour, or the
 * memberships of given persons on tours overlapping a period. The last two constructors pass a
 * private MemberFilter, whose Apply adds its conditions to the query.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Tours
{
    public class ts_DataTourContract_C : ts_DataBase_C<ts_DataTourContract>
    {
        public ts_DataTourContract_C(TsDBA connection) : base(connection, false) { }

        /// <summary>The members of a tour.</summary>
        public ts_DataTourContract_C(TsDBA connection, ts_DataTour tour) : base(connection, new MemberFilter { TourId = tour.TourId }, null) { }

        /// <summary>The tour memberships of the persons on tours touching the period.</summary>
        public ts_DataTourContract_C(TsDBA connection, IEnumerable<ts_DataPerson> persons, DatePeriod period)
            : base(connection, new MemberFilter { PersonIds = persons.Select(n => n.PersonId).ToList(), Period = period }, null) { }

        private sealed class MemberFilter : ts_DataFilter
        {
            public int? TourId;
            public IList<int> PersonIds;
            public DatePeriod? Period;

            protected internal override void Apply(ts_Query q)
            {
                if (TourId.HasValue) q.Equal("TourId", TourId.Value);
                // A null list means no person restriction, while an empty list restricts to no
                // one.
                if (PersonIds != null)
                {
                    // An empty list becomes "IN (NULL)", which matches no row, so no memberships
                    // are selected. Each key becomes its own parameter, so two persons give two
                    // parameters.
                    var persons = PersonIds.Count == 0 ? "NULL" : string.Join(", ", PersonIds.Select(n => q.P(n)));
                    q.Where($"{q.C("ContractId")} IN (SELECT {q.C("ContractId", "Contracts", "Contract")} FROM {q.T("Contracts", "Contract")} WHERE {q.C("PersonId", "Contracts", "Contract")} IN ({persons}))");
                }
                // This is an overlap test: the tour starts on or before the period's end and ends
                // on or after its start. For a period of 1 to 10 March, a tour from 10 to 12 March
                // passes, since 10 <= 10 and 12 >= 1.
                if (Period is DatePeriod p)
                    q.Where($"{q.C("TourId")} IN (SELECT {q.C("TourId", "Tours", "Tour")} FROM {q.T("Tours", "Tour")} WHERE {q.C("Start", "Tours", "Tour")} <= {q.P(p.End.ToDateTime())} AND {q.C("End", "Tours", "Tour")} >= {q.P(p.Start.ToDateTime())})");
            }
        }
    }
}
