/*
 * Loads contract tracking entries over ts_DataBase_C: all of them, one by key, or those of one
 * contract confirmation, selected with a ByColumn filter on the confirmation's
 * ContractConfirmationId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataPersContractTracking_C : ts_DataBase_C<ts_DataPersContractTracking>
    {
        public ts_DataPersContractTracking_C(TsDBA connection) : base(connection) { }
        public ts_DataPersContractTracking_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataPersContractTracking_C(TsDBA connection, Personal.ts_DataContractConfirmation confirmation) : base(connection, new ByColumn("ContractConfirmationId", confirmation.ContractConfirmationId), null) { }
    }
}
