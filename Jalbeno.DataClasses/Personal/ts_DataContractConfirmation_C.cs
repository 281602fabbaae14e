/*
 * Typed list class for contract confirmations; besides the connection and id forms, one
 * constructor selects the confirmations of a single contract.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractConfirmation_C : ts_DataBase_C<ts_DataContractConfirmation>
    {
        public ts_DataContractConfirmation_C(TsDBA connection) : base(connection) { }
        public ts_DataContractConfirmation_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// Passes a ByColumn condition on ContractId with the contract's id; a null contract throws
        /// NullReferenceException.
        /// </summary>
        public ts_DataContractConfirmation_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
    }
}
