/*
 * Collection of contract type field rows, read unfiltered or, given a contract type, filtered on
 * that type's ContractTypeId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractTypeFieldType_C : ts_DataBase_C<ts_DataContractTypeFieldType>
    {
        public ts_DataContractTypeFieldType_C(TsDBA connection) : base(connection) { }
        public ts_DataContractTypeFieldType_C(TsDBA connection, ts_DataContractType type) : base(connection, new ByColumn("ContractTypeId", type.ContractTypeId), null) { }
    }
}
