/*
 * Collection of workflow steps, read in full, as the single step with an id, or as all steps of
 * one validation type; ts_DataPersContractValidationType sorts the last kind by Sort after
 * reading.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersContractValidationStatus_C : ts_DataBase_C<ts_DataPersContractValidationStatus>
    {
        public ts_DataPersContractValidationStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataPersContractValidationStatus_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The steps of the workflow.</summary>
        public ts_DataPersContractValidationStatus_C(TsDBA connection, ts_DataPersContractValidationType type) : base(connection, new ByColumn("PersContractValidationTypeId", type.PersContractValidationTypeId), null) { }
    }
}
