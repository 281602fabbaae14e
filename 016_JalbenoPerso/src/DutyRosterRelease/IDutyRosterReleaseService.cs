using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.DutyRosterRelease
{
    /// <summary>
    /// Reads and moves the release status of a department's duty roster period through its
    /// workflows.
    /// </summary>
    public interface IDutyRosterReleaseService
    {
        /// <summary>
        /// Gets the draft status.
        /// </summary>
        ts_DataDutyRosterPeriodStatus GetDraftStatus();

        /// <summary>
        /// Gets the release workflows available for the current user in the given department.
        /// </summary>
        IEnumerable<ts_DataDutyRosterPeriodStatus> GetAvailableStatusForCurrentUser([CanBeNull] ts_DataDepartment? department, [CanBeNull] ts_DataDutyRosterPeriodStatus? currentStatus);

        /// <summary>
        /// Gets the release workflows available in the given department from the given status for the current user (if specified).
        /// </summary>
        IEnumerable<ts_DataDutyRosterReleaseWorkflow> GetWorkflows([CanBeNull] ts_DataDepartment? department, [CanBeNull] ts_DataDutyRosterPeriodStatus? currentStatus);

        /// <summary>
        /// Sets the status of the given duty roster period. This method does not validate if all conditions for this operations are fullfilled.
        /// </summary>
        /// <param name="department">The department of the period for which to change the status.</param>
        /// <param name="period">The period for which to change the status.</param>
        /// <param name="wf">The workflow step to apply.</param>
        /// <param name="requiredCurrentStatus">The duty roster period has to be in one of the specified states for the operation to proceed.</param>
        /// <param name="comment">A comment explaining the operation.</param>
        /// <returns>The result of the operation.</returns>
        OperationResult SetPeriodStatus(ts_DataDepartment? department, Zeitraum period, ts_DataDutyRosterReleaseWorkflow wf, [CanBeNull] IList<ts_DataDutyRosterPeriodStatus>? requiredCurrentStatus, string? comment);

        /// <summary>
        /// Sets the status of the given duty roster period to the given status.
        /// </summary>
        /// <param name="department">The department of the period for which to change the status.</param>
        /// <param name="period">The period for which to change the status.</param>
        /// <param name="targetStatus">The status to set for the period.</param>
        /// <param name="requiredCurrentStatus">The duty roster period has to be in one of the specified states for the operation to proceed.</param>
        /// <returns>The result of the operation.</returns>
        OperationResult SetPeriodStatus(ts_DataDepartment? department, Zeitraum period, ts_DataDutyRosterPeriodStatus targetStatus, [CanBeNull] IList<ts_DataDutyRosterPeriodStatus>? requiredCurrentStatus);

        /// <summary>
        /// Save the given status.
        /// </summary>
        ts_DataDutyRosterPeriod SavePeriodStatus([NotNull] ts_DataDepartment department, Zeitraum period, [NotNull] ts_DataDutyRosterPeriodStatus status, string? comment = null);
    }
}
