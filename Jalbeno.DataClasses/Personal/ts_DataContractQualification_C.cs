/*
 * Collection of contract qualification rows, read unfiltered or, given a contract (which must not
 * be null), filtered on that contract's ContractId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractQualification_C : ts_DataBase_C<ts_DataContractQualification>
    {
        public ts_DataContractQualification_C(TsDBA connection) : base(connection) { }
        public ts_DataContractQualification_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
    }
}
