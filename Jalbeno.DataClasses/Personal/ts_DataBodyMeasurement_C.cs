/*
 * Loads measuring sessions by key, all of them, or one person's sessions through a private filter.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataBodyMeasurement_C : ts_DataBase_C<ts_DataBodyMeasurement>
    {
        public ts_DataBodyMeasurement_C(TsDBA connection) : base(connection) { }
        public ts_DataBodyMeasurement_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The measurements of a person, oldest first.</summary>
        public ts_DataBodyMeasurement_C(TsDBA connection, ts_DataPerson person) : base(connection, new PersonFilter(person.PersonId), null) { }

        /// <summary>
        /// Inside this class the name hides Personal.PersonFilter, so the person constructor uses
        /// this filter.
        /// </summary>
        private sealed class PersonFilter : ts_DataFilter
        {
            private readonly int m_personId;
            public PersonFilter(int personId) { m_personId = personId; }
            protected internal override void Apply(ts_Query q)
            {
                q.Equal("PersonId", m_personId);
                // Ties on MeasuredAt fall back to the key, so such sessions still come out in a
                // fixed order.
                q.OrderBy = $"{q.C("MeasuredAt")}, {q.C("BodyMeasurementId")}";
            }
        }
    }
}
