/*
 * Loads insurance rows, either all of them or those of one resource object filtered on its
 * ResourceObjectId. The object's Insurances property sorts the filtered rows by start.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObjectInsurance_C : ts_DataBase_C<ts_DataResourceObjectInsurance>
    {
        public ts_DataResourceObjectInsurance_C(TsDBA connection) : base(connection) { }
        /// <summary>The insurances of the resource object.</summary>
        public ts_DataResourceObjectInsurance_C(TsDBA connection, ts_DataResourceObject resourceObject) : base(connection, new ByColumn("ResourceObjectId", resourceObject.ResourceObjectId), null) { }
    }
}
