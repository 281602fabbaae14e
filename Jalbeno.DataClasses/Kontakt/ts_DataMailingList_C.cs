using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Kontakt
{
    public class ts_DataMailingList_C : ts_DataBase_C<ts_DataMailingList>
    {
        public ts_DataMailingList_C(TsDBA connection) : base(connection) { }
        public ts_DataMailingList_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
