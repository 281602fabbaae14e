/*
 * Loads usage rows, either all of them or only those whose ContractId is the given contract's.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataTimeAccountUsage_C : ts_DataBase_C<ts_DataTimeAccountUsage>
    {
        public ts_DataTimeAccountUsage_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// A null contract throws when its id is read.
        /// </summary>
        public ts_DataTimeAccountUsage_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
    }
}
