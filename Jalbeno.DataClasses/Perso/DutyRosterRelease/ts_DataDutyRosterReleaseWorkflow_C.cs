/*
 * Loads the workflow steps that a DutyRosterReleaseWorkflowFilter selects, ordered by workflow id
 * as that filter sets.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    public class ts_DataDutyRosterReleaseWorkflow_C : ts_DataBase_C<ts_DataDutyRosterReleaseWorkflow>
    {
        /// <summary>
        /// The filter alone decides which rows load.
        /// </summary>
        public ts_DataDutyRosterReleaseWorkflow_C(TsDBA connection, DutyRosterReleaseWorkflowFilter filter) : base(connection, filter, null) { }
    }
}
