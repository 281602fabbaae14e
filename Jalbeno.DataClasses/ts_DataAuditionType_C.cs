/*
 * Loads audition types, either all of them or only the row whose key is auditionTypeId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataAuditionType_C : ts_DataBase_C<ts_DataAuditionType>
    {
        public ts_DataAuditionType_C(TsDBA connection) : base(connection) { }
        public ts_DataAuditionType_C(TsDBA connection, int auditionTypeId) : base(connection, auditionTypeId) { }
    }
}
