/*
 * Loads the links between seating plans and price categories through a connection: either all of
 * them, or only the one with the given key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Ticketing
{
    public class ts_DataSeatingPlan_PriceCategory_C : ts_DataBase_C<ts_DataSeatingPlan_PriceCategory>
    {
        public ts_DataSeatingPlan_PriceCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataSeatingPlan_PriceCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
