/*
 * Collection of contract types, read in full or as the single row with the given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractType_C : ts_DataBase_C<ts_DataContractType>
    {
        public ts_DataContractType_C(TsDBA connection) : base(connection) { }
        public ts_DataContractType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
