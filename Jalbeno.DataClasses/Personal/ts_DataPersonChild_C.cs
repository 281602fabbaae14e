using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonChild_C : ts_DataBase_C<ts_DataPersonChild>
    {
        public ts_DataPersonChild_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonChild_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The relations of a person to others, in their order.</summary>
        public ts_DataPersonChild_C(TsDBA connection, ts_DataPerson person) : base(connection, new PersonFilter(person.PersonId), null)
        {
            foreach (var item in this) item.Parent = person;
        }

        private sealed class PersonFilter : ts_DataFilter
        {
            private readonly int m_personId;
            public PersonFilter(int personId) { m_personId = personId; }
            protected internal override void Apply(ts_Query q)
            {
                q.Equal("PersonId", m_personId);
                q.OrderBy = $"{q.C("Sort")}, {q.C("PersonRelationId")}";
            }
        }

        /// <summary>The relations a filter selects (for instance those in which a person is the child).</summary>
        public ts_DataPersonChild_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}
