/*
 * Loads contract date sets by key, by a ContractDateFilter, or by the casts they belong to.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractDate_C : ts_DataBase_C<ts_DataContractDate>
    {
        public ts_DataContractDate_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// ts_DataContractDateMaturity_C.LoadContractDate uses this with the distinct date ids of
        /// its maturities.
        /// </summary>
        public ts_DataContractDate_C(TsDBA connection, ContractDateFilter filter) : base(connection, filter, null) { }
        /// <summary>The contract dates of the given casts.</summary>
        public ts_DataContractDate_C(TsDBA connection, System.Collections.Generic.IEnumerable<Dispo.ts_DataCast> casts)
            : base(connection, new ts_DataCashCommandPos_Cast_C.InFilter("CastId", System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(casts, c => c.CastId))), null) { }
    }
}
