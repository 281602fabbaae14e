/*
 * Loads measure participations either of one person, filtered by PersonId, or of a set of casts,
 * where a private filter limits CastId to the ids taken from those casts.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Measures
{
    public class ts_DataMeasureParticipation_C : ts_DataBase_C<ts_DataMeasureParticipation>
    {
        /// <summary>The participations of the person.</summary>
        public ts_DataMeasureParticipation_C(TsDBA connection, Personal.ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }

        /// <summary>The participations made through these casts.</summary>
        public ts_DataMeasureParticipation_C(TsDBA connection, IEnumerable<ts_DataCast> casts) : base(connection, new CastFilter(casts.Where(n => !n.IsNew).Select(n => n.CastId).ToArray()), null) { }

        private sealed class CastFilter : ts_DataFilter
        {
            /// <summary>
            /// The ids are copied into an array when the collection is built, and casts that are
            /// still new are left out, so later changes to the cast sequence do not alter the
            /// query.
            /// </summary>
            private readonly int[] m_castIds;
            public CastFilter(int[] castIds) { m_castIds = castIds; }
            protected internal override void Apply(ts_Query q) => q.In("CastId", m_castIds);
        }
    }
}
