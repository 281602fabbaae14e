/*
 * Loads resource field value rows for a connection, either all of them or only those whose
 * ResourceId column equals the given resource's id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceFieldData_C : ts_DataBase_C<ts_DataResourceFieldData>
    {
        public ts_DataResourceFieldData_C(TsDBA connection) : base(connection) { }
        /// <summary>The field values of the resource.</summary>
        public ts_DataResourceFieldData_C(TsDBA connection, ts_DataResource resource) : base(connection, new ByColumn("ResourceId", resource.ResourceId), null) { }
    }
}
