using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataMainGenre_C : ts_DataBase_C<ts_DataMainGenre>
    {
        public ts_DataMainGenre_C(TsDBA connection) : base(connection) { }
        public ts_DataMainGenre_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
