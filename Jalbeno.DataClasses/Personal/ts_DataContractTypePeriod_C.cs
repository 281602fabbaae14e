/*
 * Collection of contract type working time periods, read unfiltered or filtered on a contract
 * type's ContractTypeId; the type must not be null.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractTypePeriod_C : ts_DataBase_C<ts_DataContractTypePeriod>
    {
        public ts_DataContractTypePeriod_C(TsDBA connection) : base(connection) { }
        public ts_DataContractTypePeriod_C(TsDBA connection, ts_DataContractType type) : base(connection, new ByColumn("ContractTypeId", type.ContractTypeId), null) { }
    }
}
