/*
 * A collection of position-to-contract-date links, read all or by the contract dates they point
 * to, using the shared InFilter.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Connection
{
    public class ts_DataCashCommandPos_ContractDate_C : ts_DataBase_C<ts_DataCashCommandPos_ContractDate>
    {
        public ts_DataCashCommandPos_ContractDate_C(TsDBA connection) : base(connection, false) { }

        /// <summary>The position links of the given contract dates.</summary>
        public ts_DataCashCommandPos_ContractDate_C(TsDBA connection, IEnumerable<int> contractDateIds)
            : base(connection, new ts_DataCashCommandPos_Cast_C.InFilter("ContractDateId", contractDateIds), null) { }
    }
}
