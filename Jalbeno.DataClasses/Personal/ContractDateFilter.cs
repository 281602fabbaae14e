using System.Collections.Generic;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Selects contract dates by key, by the cast they are for, or by the date they replace (each only when given).</summary>
    public class ContractDateFilter : ts_DataFilter
    {
        public IEnumerable<int> ContractDateIds { get; set; }
        public int? CastId { get; set; }
        public int? ReplacementContractDateId { get; set; }

        protected internal override void Apply(ts_Query query)
        {
            if (ContractDateIds != null) query.In("ContractDateId", ContractDateIds);
            if (CastId != null) query.Equal("CastId", CastId);
            if (ReplacementContractDateId != null) query.Equal("ReplacementContractDateId", ReplacementContractDateId);
        }
    }
}
