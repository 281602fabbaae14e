/*
 * Maps a row of DutyRosterReleaseWorkflows: one step of a release model from one period status to
 * another, and what follows it. Every id column except the model's is nullable. The matching
 * object properties look the record up in the data cache only when the id is set, and give null
 * otherwise. IDutyRosterReleaseWorkflow exposes the statuses, the copy target, the mailing list
 * and the head-of-department notification.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>One transition of a release model for a user group (table DutyRosterReleaseWorkflows); either status may be unset.</summary>
    [ts_Table("DutyRosterReleaseWorkflowId", "DutyRosterReleaseWorkflows", "DutyRosterReleaseWorkflow")]
    public class ts_DataDutyRosterReleaseWorkflow : ts_DataBase, IDutyRosterReleaseWorkflow
    {
        public int DutyRosterReleaseWorkflowId => Get<int>("DutyRosterReleaseWorkflowId");
        public int DutyRosterReleaseModelId { get => Get<int>("DutyRosterReleaseModelId"); set => Set("DutyRosterReleaseModelId", value); }
        /// <summary>
        /// Null opens the step to every group. DutyRosterReleaseWorkflowFilter keeps such rows
        /// whatever groups it is given, and keeps only them when it is given an empty list.
        /// </summary>
        public int? UserGroupId { get => Get<int?>("UserGroupId"); set => Set("UserGroupId", value); }
        public int? FromStatusId { get => Get<int?>("FromStatusId"); set => Set("FromStatusId", value); }
        public int? ToStatusId { get => Get<int?>("ToStatusId"); set => Set("ToStatusId", value); }
        public int? CopyDutyRosterTargetId { get => Get<int?>("CopyDutyRosterTargetId"); set => Set("CopyDutyRosterTargetId", value); }
        public int? MailingListId { get => Get<int?>("MailingListId"); set => Set("MailingListId", value); }
        public bool NotifyHeadOfDepartment { get => Get<bool>("NotifyHeadOfDepartment"); set => Set("NotifyHeadOfDepartment", value); }
        public bool CommentRequest { get => Get<bool>("CommentRequest"); set => Set("CommentRequest", value); }
        /// <summary>
        /// The property CreatePDF maps to the column CreatePdf. The two names differ in case, so a
        /// rename must keep the column string as it is.
        /// </summary>
        public bool CreatePDF { get => Get<bool>("CreatePdf"); set => Set("CreatePdf", value); }

        /// <summary>
        /// The model id is not nullable, so this lookup runs without the null check the other
        /// references use.
        /// </summary>
        public ts_DataDutyRosterReleaseModel DutyRosterReleaseModel => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRosterReleaseModel_C, ts_DataDutyRosterReleaseModel>(DutyRosterReleaseModelId);
        /// <summary>
        /// A user group is a ts_DataUser record, looked up by the same key as a user.
        /// </summary>
        public ts_DataUser UserGroup => UserGroupId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(UserGroupId);
        public ts_DataDutyRosterPeriodStatus FromStatus => FromStatusId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRosterPeriodStatus_C, ts_DataDutyRosterPeriodStatus>(FromStatusId);
        public ts_DataDutyRosterPeriodStatus ToStatus => ToStatusId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRosterPeriodStatus_C, ts_DataDutyRosterPeriodStatus>(ToStatusId);
        public ts_DataRosterType CopyDutyRosterTarget => CopyDutyRosterTargetId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRosterType_C, ts_DataRosterType>(CopyDutyRosterTargetId);
        public ts_DataMailingList MailingList => MailingListId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMailingList_C, ts_DataMailingList>(MailingListId);

        /// <summary>
        /// An unset status interpolates as empty text, so a step with no from status and a to
        /// status named Released reads " -&gt; Released".
        /// </summary>
        public override string ToString() => $"{FromStatus} -> {ToStatus}";
    }
}
