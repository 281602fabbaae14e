/*
 * Loads contract field types, either all of them or one by key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractFieldType_C : ts_DataBase_C<ts_DataContractFieldType>
    {
        public ts_DataContractFieldType_C(TsDBA connection) : base(connection) { }
        public ts_DataContractFieldType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
