using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Kontakt
{
    public class ts_DataMailingList_C : ts_DataBase_C<ts_DataMailingList>
    {
        public ts_DataMailingList_C(TsDBA connection) : base(connection) { }
        public ts_DataMailingList_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The mailing lists selectable in a module; the table holds no module or owner of a list, so these are all lists.</summary>
        public ts_DataMailingList_C(TsDBA connection, bool onlyOwn, ts_Module module) : base(connection) { }
    }
}
