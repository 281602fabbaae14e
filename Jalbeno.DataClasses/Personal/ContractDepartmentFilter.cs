/*
 * Narrows a contract-department query to one contract, one work area, or both. A null property
 * adds no condition, so with both null every row is selected.
 */
namespace Jalbeno.DataClasses.Personal
{
    public class ContractDepartmentFilter : ts_DataFilter
    {
        public int? ContractId { get; set; }
        public int? WorkAreaId { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (ContractId != null) q.Equal("ContractId", ContractId);
            if (WorkAreaId != null) q.Equal("WorkAreaId", WorkAreaId);
        }
    }
}
