/*
 * Loads resource type rows, either all of them for a connection or the one with the given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceType_C : ts_DataBase_C<ts_DataResourceType>
    {
        public ts_DataResourceType_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceType_C(TsDBA connection, int resourceTypeId) : base(connection, resourceTypeId) { }
    }
}
