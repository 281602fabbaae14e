/*
 * Loads ts_DataContractPartTimePeriods rows, either unrestricted or only those of the given
 * contract, matched by ContractId; the contract must not be null.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataContractPartTimePeriods_C : ts_DataBase_C<ts_DataContractPartTimePeriods>
    {
        public ts_DataContractPartTimePeriods_C(TsDBA connection) : base(connection) { }
        public ts_DataContractPartTimePeriods_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
    }
}
