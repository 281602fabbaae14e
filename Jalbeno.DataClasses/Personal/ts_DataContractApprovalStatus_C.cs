/*
 * Typed list class for contract approval statuses; its constructors only pass the connection, and
 * an id, on to ts_DataBase_C.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractApprovalStatus_C : ts_DataBase_C<ts_DataContractApprovalStatus>
    {
        public ts_DataContractApprovalStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataContractApprovalStatus_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
