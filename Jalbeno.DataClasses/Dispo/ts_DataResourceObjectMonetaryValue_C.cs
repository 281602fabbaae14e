/*
 * Loads monetary value rows, either all of them or those of one resource object by
 * ResourceObjectId. The object's MonetaryValues sorts them by ValidFrom, and the current value is
 * picked from that list.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObjectMonetaryValue_C : ts_DataBase_C<ts_DataResourceObjectMonetaryValue>
    {
        public ts_DataResourceObjectMonetaryValue_C(TsDBA connection) : base(connection) { }
        /// <summary>The values of the resource object.</summary>
        public ts_DataResourceObjectMonetaryValue_C(TsDBA connection, ts_DataResourceObject resourceObject) : base(connection, new ByColumn("ResourceObjectId", resourceObject.ResourceObjectId), null) { }
    }
}
