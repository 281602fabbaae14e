/*
 * Loads contract field values: all of them, one by key, or every value stored for one contract.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractField_C : ts_DataBase_C<ts_DataContractField>
    {
        public ts_DataContractField_C(TsDBA connection) : base(connection) { }
        public ts_DataContractField_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// Filters on the contract's ContractId; a null contract throws.
        /// </summary>
        public ts_DataContractField_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
    }
}
