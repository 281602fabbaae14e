/*
 * Loads resource object field values, either all of them or those whose ResourceObjectId equals
 * the given object's id. The object's FieldData builds its dictionary from the filtered form.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObjectFieldData_C : ts_DataBase_C<ts_DataResourceObjectFieldData>
    {
        public ts_DataResourceObjectFieldData_C(TsDBA connection) : base(connection) { }
        /// <summary>The field values of the resource object.</summary>
        public ts_DataResourceObjectFieldData_C(TsDBA connection, ts_DataResourceObject resourceObject) : base(connection, new ByColumn("ResourceObjectId", resourceObject.ResourceObjectId), null) { }
    }
}
