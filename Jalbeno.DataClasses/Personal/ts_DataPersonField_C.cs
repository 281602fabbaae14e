using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonField_C : ts_DataBase_C<ts_DataPersonField>
    {
        public ts_DataPersonField_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonField_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
