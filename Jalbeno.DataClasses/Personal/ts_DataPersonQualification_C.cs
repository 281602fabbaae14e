using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonQualification_C : ts_DataBase_C<ts_DataPersonQualification>
    {
        public ts_DataPersonQualification_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonQualification_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataPersonQualification_C(TsDBA connection, ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
    }
}
