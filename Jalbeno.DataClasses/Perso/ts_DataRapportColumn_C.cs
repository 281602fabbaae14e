/*
 * Collection of rapport columns; the rapport constructor filters on RapportId with the rapport's
 * key, and ts_DataRapport.Columns sorts the result by Sort.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataRapportColumn_C : ts_DataBase_C<ts_DataRapportColumn>
    {
        public ts_DataRapportColumn_C(TsDBA connection) : base(connection) { }
        public ts_DataRapportColumn_C(TsDBA connection, ts_DataRapport rapport) : base(connection, new ByColumn("RapportId", rapport.RapportId), null) { }
    }
}
