/*
 * Loads ts_DataContractWorkingTimeModel rows unrestricted, for one id, or for one contract matched
 * by ContractId; that contract must not be null.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataContractWorkingTimeModel_C : ts_DataBase_C<ts_DataContractWorkingTimeModel>
    {
        public ts_DataContractWorkingTimeModel_C(TsDBA connection) : base(connection) { }
        public ts_DataContractWorkingTimeModel_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContractWorkingTimeModel_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
    }
}
