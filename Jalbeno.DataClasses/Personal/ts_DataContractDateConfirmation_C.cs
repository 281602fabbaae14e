/*
 * Loads sets of contract date confirmations: all rows, one by key, or those of a single contract
 * confirmation.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractDateConfirmation_C : ts_DataBase_C<ts_DataContractDateConfirmation>
    {
        public ts_DataContractDateConfirmation_C(TsDBA connection) : base(connection) { }
        public ts_DataContractDateConfirmation_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// Filters on the confirmation's ContractConfirmationId; a null confirmation throws before
        /// any query is built.
        /// </summary>
        public ts_DataContractDateConfirmation_C(TsDBA connection, ts_DataContractConfirmation confirmation) : base(connection, new ByColumn("ContractConfirmationId", confirmation.ContractConfirmationId), null) { }
    }
}
