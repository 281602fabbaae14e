/*
 * Collection of contract date statuses, read in full or as the single status with the given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersContractDateStatus_C : ts_DataBase_C<ts_DataPersContractDateStatus>
    {
        public ts_DataPersContractDateStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataPersContractDateStatus_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
