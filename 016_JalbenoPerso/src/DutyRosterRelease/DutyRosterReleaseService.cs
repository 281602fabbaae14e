/*
 * Moves the weekly duty roster periods of a department from one release status to another, along
 * the workflows of the department's release model that the current user's groups may use. A
 * requested period is split into Monday-based weeks, and each week is paired with its stored
 * status, which is null when none is stored. SetCurrentStatuses then walks the weeks: it checks
 * the current status, finds a workflow leading to the target, saves the new status, and runs the
 * workflow's side effects of copying duties, attaching a PDF and sending mails. Failures of single
 * weeks or side effects are logged and collected in one text buffer rather than thrown. That
 * buffer decides at the end between a full, partial or failed result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common.Logging;
using DevExpress.XtraPrinting;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Documents;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;

using Jalbeno.Framework;
using Jalbeno.Perso.Print;

namespace Jalbeno.Perso.DutyRosterRelease
{
    public partial class DutyRosterReleaseService : IDutyRosterReleaseService
    {
        /// <summary>
        /// Source of the global mail template list and of the SMTP settings used when notifying
        /// about a status change.
        /// </summary>
        private readonly ISettingsService m_settingsService;
        /// <summary>
        /// Stores generated PDFs as attachments of a saved period; CreatePDF treats a null or
        /// unconfigured instance as no PDF rather than as an exception.
        /// </summary>
        private readonly IDutyRosterPeriodStatusAttachmentToolsService m_attachmentToolsService;
        /// <summary>
        /// Handed to DutyRosterDocumentBuilder whenever a PDF is built.
        /// </summary>
        private readonly IDocumentOutputService m_dos;
        private readonly ILog m_log;

        /// <summary>
        /// Only stores the dependencies; nothing is checked here, and only the attachment service
        /// is null-checked later.
        /// </summary>
        public DutyRosterReleaseService(ISettingsService settingsService, ILog log,
            IDutyRosterPeriodStatusAttachmentToolsService attachmentToolsService, IDocumentOutputService dos)
        {
            m_settingsService = settingsService;
            m_log = log;
            m_attachmentToolsService = attachmentToolsService;
            m_dos = dos;
        }

        [NotNull]
        public IEnumerable<ts_DataDutyRosterPeriodStatus> GetAvailableStatusForCurrentUser(ts_DataDepartment department,
            ts_DataDutyRosterPeriodStatus currentStatus)
        {
            // Without a department or a release model there are no workflows, so no target status
            // is offered.
            if (department?.DutyRosterReleaseModel == null)
            {
                return Enumerable.Empty<ts_DataDutyRosterPeriodStatus>();
            }
            // Limits the workflows to the department's release model and to those granted to one
            // of the current user's groups.
            var filter = new DutyRosterReleaseWorkflowFilter
            {
                DataDutyRosterReleaseModel = department.DutyRosterReleaseModel,
                UserGroups = DataClasses.Global.ts_evt.Security.User.MemberOfGroups
            };

            // Of the permitted workflows, only those starting at currentStatus count, and their
            // target statuses are returned as the choices for the user.
            return new ts_DataDutyRosterReleaseWorkflow_C(DataClasses.Global.ts_evt.aktConnection, filter).Where(wf => (wf.FromStatus == currentStatus)).Select(wf => wf.ToStatus);
        }

        [CanBeNull]
        public ts_DataDutyRosterPeriodStatus GetDraftStatus()
        {
            // Reads from the data cache; gives null when no cached status has IsDraftStatus set,
            // and the first one when several have.
            return DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataDutyRosterPeriodStatus_C, ts_DataDutyRosterPeriodStatus>().FirstOrDefault(s => s.IsDraftStatus);
        }

        [NotNull]
        public IEnumerable<ts_DataDutyRosterReleaseWorkflow> GetWorkflows(ts_DataDepartment department,
            ts_DataDutyRosterPeriodStatus currentStatus)
        {
            if (department?.DutyRosterReleaseModel == null)
            {
                return Enumerable.Empty<ts_DataDutyRosterReleaseWorkflow>();
            }

            var filter = new DutyRosterReleaseWorkflowFilter
            {
                DataDutyRosterReleaseModel = department.DutyRosterReleaseModel
            };

            // Unlike GetAvailableStatusForCurrentUser, the group filter is left unset for a user
            // with IsDbo; any other user gets the workflows limited to their groups as well.
            if (!DataClasses.Global.ts_evt.Security.User.IsDbo)
            {
                filter.UserGroups = DataClasses.Global.ts_evt.Security.User.MemberOfGroups;
            }

            // Returns the workflow objects themselves rather than their target statuses, so one
            // can be passed to the SetPeriodStatus overload that takes a workflow.
            return new ts_DataDutyRosterReleaseWorkflow_C(DataClasses.Global.ts_evt.aktConnection, filter).Where(wf => (wf.FromStatus == currentStatus));
        }

        public OperationResult SetPeriodStatus(ts_DataDepartment department,
            Zeitraum period,
            ts_DataDutyRosterPeriodStatus targetStatus, IList<ts_DataDutyRosterPeriodStatus> requiredCurrentStatus)
        {
            // Stops early with the check's result when it is not a success; the week statuses are
            // then loaded once more for the actual update.
            OperationResult res = CheckStatusRequirements(department, period);
            if (!res.Success) return res;

            // ToList turns the week-to-status dictionary into the list of pairs that
            // SetCurrentStatuses walks.
            var currentPeriodStatuses =
                GetDutyRosterPeriodStatus(department, period).ToList();
            return SetCurrentStatuses(currentPeriodStatuses, department, targetStatus, requiredCurrentStatus, period);
        }

        /// <summary>
        /// Handles each week on its own: a week that is skipped or fails does not stop the others,
        /// and each skip or failure adds a message to errorLog, which later decides the result.
        /// </summary>
        private OperationResult SetCurrentStatuses(
            List<KeyValuePair<Zeitraum, ts_DataDutyRosterPeriodStatus>> currentPeriodStatuses,
            [NotNull] ts_DataDepartment department,
            [NotNull] ts_DataDutyRosterPeriodStatus targetStatus,
            IList<ts_DataDutyRosterPeriodStatus> requiredCurrentStatus,
            Zeitraum period, string comment = null)
        {
            // Setting ToStatus means every loaded workflow leads to targetStatus, so the lookup
            // per week only has to match the week's current status.
            var filter = new DutyRosterReleaseWorkflowFilter
            {
                DataDutyRosterReleaseModel = department.DutyRosterReleaseModel,
                UserGroups = DataClasses.Global.ts_evt.Security.User.MemberOfGroups,
                ToStatus = targetStatus
            };

            StringBuilder errorLog = new StringBuilder();
            ts_DataDutyRosterReleaseWorkflow_C workflows = new ts_DataDutyRosterReleaseWorkflow_C(DataClasses.Global.ts_evt.aktConnection, filter);
            bool anyPeriodReleased = false;
            bool errorOccured = false;
            // Roster type from which duties are copied and which the PDF shows.
            var sourceRosterType = ts_DataRosterType_C.GetArbeitsplan();
            // Used for its name when a week has no stored status, both in messages and as the
            // source state reported in mails.
            var draftStatus = ts_DataDutyRosterPeriodStatus_C.GetDraftStatus();

            foreach (var itm in currentPeriodStatuses)
            {
                var currentStatus = itm.Value;
                // A week with no stored status is shown as the draft name plus an asterisk, so a
                // draft named X appears as "X*".
                string currentStatusAsText = currentStatus?.Name ?? (draftStatus.Name + "*");
                var currentPeriod = itm.Key;
                // Already at the target: nothing is saved, but the message still goes into
                // errorLog, so the overall result can no longer be Succeeded.
                if (currentStatus == targetStatus)
                {
                    string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_StatusAlreadySet,
                        currentPeriod, department, targetStatus);
                    m_log.Info(message);
                    errorLog.AppendLine(message);
                    continue;
                }

                // A null or empty list accepts any current status; otherwise a week whose status
                // is not listed is skipped.
                if ((requiredCurrentStatus != null) && (requiredCurrentStatus.Count > 0) &&
                    (!requiredCurrentStatus.Contains(currentStatus)))
                {
                    string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_NoExpectedStatus,
                        currentPeriod, department, currentStatusAsText, requiredCurrentStatus.JoinToString(", ", s => s.Name));
                    m_log.Info(message);
                    errorLog.AppendLine(message);
                    continue;
                }

                // A missing match means the user's groups have no workflow from this week's status
                // to the target; it is logged as an error but does not set errorOccured.
                var workflow = workflows.FirstOrDefault(f => (f.FromStatus == currentStatus));
                if (workflow == null)
                {
                    string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_NoMatchingWorkflow,
                        currentStatusAsText, targetStatus, department.DutyRosterReleaseModel);
                    m_log.Error(message);
                    errorLog.AppendLine(message);
                    continue;
                }

                ts_DataDutyRosterPeriod dutyRosterPeriod;
                // A failed save skips copying, PDF and mail for this week; dutyRosterPeriod is
                // only assigned on success, so the catch has to continue.
                try
                {
                    dutyRosterPeriod = SavePeriodStatus(department, currentPeriod, targetStatus, comment);
                    m_log.Info((m) => m(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_PeriodStatusChanged,
                                        currentPeriod, department, targetStatus));
                    // One successful save is enough to turn an otherwise failed run into a partial
                    // success at the end.
                    anyPeriodReleased = true;
                }
                catch (Exception ex)
                {
                    string message =
                        string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SaveOfPeriodFailed,
                            currentPeriod, department);
                    m_log.Error(message, ex);
                    errorLog.Append(message).AppendWithSeparator(ex.Message, " ").AppendLine();
                    errorOccured = true;
                    continue;
                }

                // Copies the week's duties from sourceRosterType to the workflow's target roster
                // type; a failure is recorded, but the saved status stays and the PDF and mail
                // steps still run.
                if (workflow.CopyDutyRosterTarget != null)
                {
                    try
                    {
                        ts_DataDutyRoster_C.Copy(DataClasses.Global.ts_evt.aktConnection, currentPeriod, sourceRosterType,
                            workflow.CopyDutyRosterTarget, department);
                        m_log.Info((m) => m(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_CopyDutiesSucceeded,
                       currentPeriod, department,
                       sourceRosterType, workflow.CopyDutyRosterTarget));
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_CopyDutiesFailed,
                            currentPeriod, department, sourceRosterType, workflow.CopyDutyRosterTarget);
                        m_log.Error(message, ex);
                        errorLog.Append(message).AppendWithSeparator(ex.Message, " ").AppendLine();
                        errorOccured = true;
                    }
                }

                // CreatePDF returns false both for exceptions and when no layout or attachment
                // service is set up.
                if (workflow.CreatePDF)
                {
                    errorOccured = !CreatePDF(department, currentPeriod, sourceRosterType, dutyRosterPeriod, errorLog);
                }

                // Mail goes out when the workflow has its own mailing list, or when it asks to
                // notify the department and the department has a head or a mailing list for this
                // release usage.
                if ((workflow.NotifyHeadOfDepartment && ((department.HeadOfDepartment != null) ||
                                                         (department.GetMailingList(ts_DataDepartmentMailingList.MailingListUsage.ArbeitsplanFreigabe) != null))) ||
                    (workflow.MailingList != null))
                {
                    // For a week without stored status the draft status is reported as the source
                    // state.
                    PrepareAndSendMail(new DutyRosterReleaseModel()
                    {
                        SourceState = currentStatus ?? draftStatus,
                        TargetState = targetStatus,
                        Period = currentPeriod,
                        Department = department,
                        ChangeUser = DataClasses.Global.ts_evt.Security.User,
                        Comment = comment
                    }, department, errorLog, workflow);
                }

            } // endof period foreach

            // For example: all weeks saved without messages gives Succeeded; one week already at
            // the target and one saved gives PartiallySucceeded; only weeks without a matching
            // workflow also gives PartiallySucceeded; a single week whose save throws gives
            // Failed.
            if (errorLog.Length == 0)
            {
                return OperationResult.Succeeded();
            }

            if (anyPeriodReleased || !errorOccured)
            {
                return OperationResult.PartiallySucceeded(errorLog.ToString());
            }
            return  OperationResult.Failed(errorLog.ToString());
        }

        /// <summary>
        /// Builds the roster document for the week starting at period.Start for this department
        /// alone, exports it to PDF and attaches it to the saved period. Returns true only after
        /// the attachment succeeded. Missing layout, missing attachment service, invalid print
        /// settings and a rejected attachment are only logged; only an exception adds a line to the
        /// caller's errorLog.
        /// </summary>
        private bool CreatePDF([NotNull] ts_DataDepartment department, Zeitraum period, ts_DataRosterType sourceRosterType,
            ts_DataDutyRosterPeriod dutyRosterPeriod, StringBuilder errorLog)
        {
            if (department.DutyRosterPrintLayout == null)
            {
                m_log.Info((m) => m("Kein Layout hinterlegt"));
                return false;
            }

            if (m_attachmentToolsService == null || !m_attachmentToolsService.IsConfigured())
            {
                m_log.Info((m) => m("IDutyRosterPeriodStatusAttachmentToolsService konnte nicht erstellt werden"));
                return false;

            }
            try
            {
                var docBuilder = new DutyRosterDocumentBuilder(m_dos);
                RosterDocumentBuilderConfiguration docConfig = new RosterDocumentBuilderConfiguration(period.Start)
                {
                    Departments = new[] { department },
                    EintragArt = sourceRosterType
                };
                // Checks the builder configuration before any document work, so invalid print
                // settings end here without building anything.
                var docConfigValidation = DutyRosterDocumentBuilder.ValidateConfiguration(docConfig);
                if (!docConfigValidation.IsValid)
                {
                    string errors = "Druckeinstellungen fehlerhaft: " + docConfigValidation.ValidationErrors.JoinToString(Environment.NewLine, s => " - " + s);
                    m_log.Error(errors);
                    return false;
                }

                // Falls back to the year-and-week text of the start date when the builder gives no
                // default name; the extension is added in both cases.
                string name = DutyRosterDocumentBuilder.GetDefaultFileName(docConfig) ?? period.Start.GetYearAndKWFromDate();
                name = name + ".pdf";
                var exporter = new Framework.Aspose.Word.TsDocumentExporter.TsDocumentToAsposeWordsPdfExporter();

                var doc = docBuilder.CreateDocument(docConfig);
                // The PDF is written into memory so it can go straight to the attachment service
                // without a file.
                var memStream = new MemoryStream();
                exporter.Save(doc, memStream);

                // Rewinds after writing; without this the attachment service would read from the
                // end of the stream and get no content.
                memStream.Seek(0, SeekOrigin.Begin);

                // Attaches to the period returned by the save, linking the file to the stored week
                // record.
                var res = m_attachmentToolsService.AddAttachment(dutyRosterPeriod, memStream, name);

                if (res.Success)
                {
                    m_log.Info((m) => m("PDF angehängt"));
                }
                else
                {
                    m_log.Info((m) => m("PDF anhängen fehlgeschlagen".Add(res.Message, " / ")));
                    return false;
                }
            }
            catch (Exception ex)
            {
                string message = "PDF erstellt fehlegeschlagen";
                m_log.Error(message, ex);
                errorLog.Append(message).AppendWithSeparator(ex.Message, " ").AppendLine();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails only when the department has no release model. An empty week list, which arises
        /// only when the period ends before the first computed week start, gives PartiallySucceeded
        /// with a message instead.
        /// </summary>
        private OperationResult CheckStatusRequirements([NotNull] ts_DataDepartment department, Zeitraum period)
        {
            if (department.DutyRosterReleaseModel == null)
            {
                string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_NoReleaseModel, department);
                m_log.Error(message);
                return OperationResult.Failed(message);
            }

            var currentPeriodStatuses =
                GetDutyRosterPeriodStatus(department, period).ToList();
            if (currentPeriodStatuses.Count == 0)
            {
                string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_NoPeriodStatusFound, period);
                m_log.Info(message);
                return OperationResult.PartiallySucceeded(message);
            }

            return OperationResult.Succeeded();
        }

        /// <summary>
        /// The department's mailing list and head are passed only when the workflow asks to notify
        /// the department, while the workflow's own list is always passed. Any message SendMail
        /// returns, for a failure or a partial result, is added to errorLog. Exceptions are caught
        /// here, so a mail problem never undoes the week's status change.
        /// </summary>
        private void PrepareAndSendMail(DutyRosterReleaseModel model, ts_DataDepartment department, StringBuilder errorLog, ts_DataDutyRosterReleaseWorkflow workflow)
        {
            try
            {
                var res = SendMail(model, workflow.NotifyHeadOfDepartment ? department.GetMailingList(ts_DataDepartmentMailingList.MailingListUsage.ArbeitsplanFreigabe) : null,
                    workflow.MailingList,
                    workflow.NotifyHeadOfDepartment ? department.HeadOfDepartment : null);

                if (!string.IsNullOrEmpty(res.Message))
                {
                    errorLog.AppendLine(res.Message);
                }
            }
            catch (Exception ex)
            {
                string message = Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SendMailFailed;
                m_log.Error(message, ex);
                errorLog.Append(message).AppendWithSeparator(ex.Message, " ").AppendLine();
            }
        }

        /// <summary>
        /// Gleicher Code, aber mit Übergabe von requiredCurrentStatus.
        /// </summary>
        public OperationResult SetPeriodStatus([NotNull] ts_DataDepartment department,
            Zeitraum period, ts_DataDutyRosterReleaseWorkflow wf,
            IList<ts_DataDutyRosterPeriodStatus> requiredCurrentStatus, [CanBeNull] string comment = null)
        {
            // Same flow as the first overload, except that the target is the workflow's ToStatus
            // and the comment is passed on to saving and mail. SetCurrentStatuses still looks up a
            // matching workflow per week among the user's permitted ones, so wf only supplies the
            // target.
            OperationResult res = CheckStatusRequirements(department, period);
            if (!res.Success) return res;

            var currentPeriodStatuses =
                GetDutyRosterPeriodStatus(department, period).ToList();
            return SetCurrentStatuses(currentPeriodStatuses, department, wf.ToStatus, requiredCurrentStatus, period, comment);
        }

        /// <summary>
        /// Returns Failed only when the SMTP settings do not validate. After that every recipient
        /// is tried, and failures only lower the result to PartiallySucceeded with the collected
        /// messages.
        /// </summary>
        private OperationResult SendMail(DutyRosterReleaseModel model,
            [CanBeNull] ts_DataMailingList departmentMailingList,
            [CanBeNull] ts_DataMailingList mailingLists, [CanBeNull] ts_DataPerson headOfDepartment)
        {
            MailInformationTemplateList mailinfolist = m_settingsService.GetGlobalSetting<MailInformationTemplateList>();
            // This template serves both mailing lists; the head of department gets the separate
            // template for the department reason.
            MailInformationTemplate mailinfotmplt = GetMailInformationTemplate(mailinfolist, EMailReason.DutyRosterRelease);

            SmtpMailerService smtpmailer =
                SmtpMailerService.CreateForSystemNotifications(m_settingsService);

            var valres = smtpmailer.ValidateSettings();

            if (!valres.IsValid)
            {
                return OperationResult.Failed(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SendMail_NoSettingsError.AddWithSpace(valres.ValidationErrors.JoinToString(" ")));
            }
            // Subject and body are produced by filling the template texts from the model through
            // the converter.
            var mailConvert = new DutyRosterReleaseConverter(model);
            string mailtxt = MailerServiceExtensions.GenerateMailText(mailConvert, mailinfotmplt.Body);
            string mailsubj = MailerServiceExtensions.GenerateMailText(mailConvert, mailinfotmplt.Subject);

            StringBuilder errorLog = new StringBuilder();

            // The workflow's list is sent before the department's list. Each attempt catches its
            // own exception, so one failing list does not stop the other.
            if (mailingLists != null)
            {
                TrySendMail(mailingLists, smtpmailer, mailsubj, mailtxt, errorLog);
            }

            if (departmentMailingList != null)
            {
                TrySendMail(departmentMailingList, smtpmailer, mailsubj, mailtxt, errorLog);
            }

            // If no template comes back for this reason, the head of department gets no mail and
            // nothing is recorded.
            MailInformationTemplate mailinfotmblt2 = GetMailInformationTemplate(mailinfolist, EMailReason.DutyRosterReleaseToDepartment);

            if (headOfDepartment != null && mailinfotmblt2 != null)
            {
                string mailsubj2 = MailerServiceExtensions.GenerateMailText(mailConvert, mailinfotmblt2.Subject);
                string mailtxt2 = MailerServiceExtensions.GenerateMailText(mailConvert, mailinfotmblt2.Body);
                // A head without a mail address is reported as an error and skipped rather than
                // passed to the mailer.
                if (string.IsNullOrEmpty(headOfDepartment.Mail))
                {
                    string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SendMailFailed2,
                        headOfDepartment).AddWithSpace(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SendMailFailed3);
                    m_log.Error(message);
                    // Adds a line break only when something is already logged, so the returned
                    // text has no leading blank line.
                    if (errorLog.Length > 0)
                    {
                        errorLog.AppendLine();
                    }
                    errorLog.Append(message);
                }
                else
                {
                    List<ts_DataPerson> receivers =
                        new List<ts_DataPerson>() {headOfDepartment};
                    try
                    {
                        // The head is sent as a one-person list with no copy recipients.
                        smtpmailer.SendMailTo(receivers, null, null, mailsubj2, mailtxt2);
                        m_log.Info((m) => m(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SendMail_ToHeadOfDepartmentSucceeded,
                            headOfDepartment));
                    }
                    catch (Exception ex)
                    {
                        string message;
                        message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SendMailFailed2,
                            headOfDepartment);
                        m_log.Error(message, ex);
                        if (errorLog.Length > 0)
                        {
                            errorLog.AppendLine();
                        }
                        errorLog.Append(message).AppendWithSeparator(ex.Message, " ");
                    }
                }
            }

            // Either no recipient failed or no recipient was configured; both count as success.
            if (errorLog.Length == 0)
            {
                return OperationResult.Succeeded();
            }
         

            return OperationResult.PartiallySucceeded(errorLog.ToString());
        }

        /// <summary>
        /// Sends one mail to a whole mailing list and logs by its Verteilername. A failure is
        /// logged and appended to errorLog without a trailing line break instead of being thrown.
        /// </summary>
        private void TrySendMail(ts_DataMailingList mailingLists, SmtpMailerService smtpMailerService, string subject, string body, StringBuilder errorLog)
        {
            try
            {
                smtpMailerService.SendMailTo(mailingLists, subject, body);
                m_log.Info((m) => m(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SendMail_ToMailingListSucceeded, mailingLists.Verteilername));
            }
            catch (Exception ex)
            {
                string message = string.Format(Jalbeno.Perso.Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SendMailFailed4, mailingLists.Verteilername);
                m_log.Error(message, ex);
                errorLog.Append(message).AppendWithSeparator(ex.Message, " ");
            }
        }
  
        /// <summary>
        /// Looks up the template for reason in the settings list, handing this module's default
        /// body and subject texts to TemplateMailService as well.
        /// </summary>
        private static MailInformationTemplate GetMailInformationTemplate([CanBeNull] MailInformationTemplateList mailinfolist, EMailReason reason)
        {
            return TemplateMailService.GetMailInformationTemplateForReason(
                mailinfolist, reason,
                Jalbeno.Perso.Properties.Resources
                    .DutyRosterReleaseMailSettings_defaultBody,
                Jalbeno.Perso.Properties.Resources
                    .DutyRosterReleaseMailSettings_defaultSubject);
        }

        /// <summary>
        /// Retrieves the persisted status for each week in a period. Weeks not persisted yet are guaranteed to be present
        /// in the dictionary, with a null value
        /// </summary>
        /// <param name="department">the department</param>
        /// <param name="period">The requested period</param>
        /// <returns>For each week in the period a mapping with the status, if the status was not persisted yet the mapping has a null value for the status</returns>
        [NotNull]
        public Dictionary<Zeitraum, ts_DataDutyRosterPeriodStatus> GetDutyRosterPeriodStatus(
            ts_DataDepartment department, Zeitraum period)
        {
            // Loads the department's stored periods for the requested range and keys them by
            // Period; two stored entries with an equal Period would make ToDictionary throw.
            Dictionary<Zeitraum, ts_DataDutyRosterPeriodStatus> dutyRosterPeriods =
                new ts_DataDutyRosterPeriod_C(
                        DataClasses.Global.ts_evt.aktConnection, new[] {department}, period, false).ToDictionary(p => p.Period,
                    p => p.Status);

            // Every week from SplitInWeeks becomes a key; GetOrDefault yields the stored status,
            // or null when no stored Period equals that week as a key.
            return SplitInWeeks(period).ToDictionary(p => p, p => dutyRosterPeriods.GetOrDefault(p));
        }

        /// <summary>
        /// Yields consecutive seven-day ranges from the Monday that GetLastWeekday returns for
        /// period.Start. For a period from a Wednesday to the next Tuesday, with the Monday two
        /// days before the start, this yields that week and the following one, then stops because
        /// the third Monday lies after the end.
        /// </summary>
        public IEnumerable<Zeitraum> SplitInWeeks(Zeitraum period)
        {
            DateTime periodWeekStart = period.Start.GetLastWeekday(DayOfWeek.Monday);
            // Weeks are produced lazily as long as their start is not after period.End, so the
            // first week may begin before period.Start and the last may run past period.End.
            while (periodWeekStart <= period.End)
            {
                var periodWeekEnd = periodWeekStart.AddDays(6);
                yield return new Zeitraum(periodWeekStart, periodWeekEnd);
                periodWeekStart = periodWeekEnd.AddDays(1);
            }
        }
    }
}
