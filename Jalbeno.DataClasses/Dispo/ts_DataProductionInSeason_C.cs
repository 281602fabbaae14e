using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProductionInSeason_C : ts_DataBase_C<ts_DataProductionInSeason>
    {
        public ts_DataProductionInSeason_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionInSeason_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
