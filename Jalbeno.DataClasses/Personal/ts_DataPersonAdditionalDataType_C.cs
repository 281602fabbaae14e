/*
 * Loads person additional data types, either all of them or one by primary key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonAdditionalDataType_C : ts_DataBase_C<ts_DataPersonAdditionalDataType>
    {
        public ts_DataPersonAdditionalDataType_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonAdditionalDataType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
