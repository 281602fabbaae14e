/*
 * Loads contact entries from a connection: all of them, one by its key, or those of one person in
 * Sort order. Each row is created as a ts_DataKom, so callers get that subtype behind the
 * ts_DataPersonContactData type.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonContactData_C : ts_DataBase_C<ts_DataPersonContactData>
    {
        public ts_DataPersonContactData_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonContactData_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The entries of a person, in their order.</summary>
        public ts_DataPersonContactData_C(TsDBA connection, ts_DataPerson person) : base(connection, new PersonFilter(person.PersonId), null) { }

        private sealed class PersonFilter : ts_DataFilter
        {
            private readonly int m_personId;
            public PersonFilter(int personId) { m_personId = personId; }
            protected internal override void Apply(ts_Query q)
            {
                q.Equal("PersonId", m_personId);
                // Entries with the same Sort value fall back to key order, so the list has a fixed
                // order even when Sort values repeat.
                q.OrderBy = $"{q.C("Sort")}, {q.C("PersonContactDataId")}";
            }
        }

        /// <summary>Entries are read as ts_DataKom, the name the callers use for them.</summary>
        protected override ts_DataPersonContactData Create(System.Data.IDataRecord record) => new ts_DataKom();
    }
}
