/*
 * Loads contract details. ContractId is the table's key, so the id constructor reads the details
 * of one contract.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractDetails_C : ts_DataBase_C<ts_DataContractDetails>
    {
        public ts_DataContractDetails_C(TsDBA connection) : base(connection) { }
        public ts_DataContractDetails_C(TsDBA connection, int contractId) : base(connection, contractId) { }
    }
}
