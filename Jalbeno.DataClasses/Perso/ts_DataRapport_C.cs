/*
 * Collection of rapports; ts_DataRapportColumn.Rapport looks a column's rapport up through the
 * data cache by this type.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataRapport_C : ts_DataBase_C<ts_DataRapport>
    {
        public ts_DataRapport_C(TsDBA connection) : base(connection) { }
        public ts_DataRapport_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
