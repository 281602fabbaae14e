/*
 * Collection of contract bonuses, built from a connection, for one id, or for the rows whose
 * ContractId equals the given contract's id.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataContractBonus_C : ts_DataBase_C<ts_DataContractBonus>
    {
        public ts_DataContractBonus_C(TsDBA connection) : base(connection) { }
        public ts_DataContractBonus_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContractBonus_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
    }
}
