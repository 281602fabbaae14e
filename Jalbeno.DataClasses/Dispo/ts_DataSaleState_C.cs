/*
 * A typed list of SaleStates rows, built through the base list constructors; one constructor takes
 * a single id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSaleState_C : ts_DataBase_C<ts_DataSaleState>
    {
        public ts_DataSaleState_C(TsDBA connection) : base(connection) { }
        public ts_DataSaleState_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
