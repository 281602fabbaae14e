/*
 * Loads the work area assignments of contracts by key, by a ContractDepartmentFilter, or by any
 * ts_DataFilter.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractDepartment_C : ts_DataBase_C<ts_DataContractDepartment>
    {
        public ts_DataContractDepartment_C(TsDBA connection) : base(connection) { }
        public ts_DataContractDepartment_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContractDepartment_C(TsDBA connection, ContractDepartmentFilter filter) : base(connection, filter, null) { }

        /// <summary>
        /// Takes any filter. ts_DataContractDepartment.CopyShiftToContracts passes a ByColumn on
        /// CopyShiftFromContractId.
        /// </summary>
        public ts_DataContractDepartment_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}
