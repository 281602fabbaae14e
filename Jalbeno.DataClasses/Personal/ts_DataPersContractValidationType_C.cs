/*
 * Collection of contract approval workflows, read in full or as the single workflow with the given
 * id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersContractValidationType_C : ts_DataBase_C<ts_DataPersContractValidationType>
    {
        public ts_DataPersContractValidationType_C(TsDBA connection) : base(connection) { }
        public ts_DataPersContractValidationType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
