/*
 * Runs an export as a job and reports how it ended. Run calls the subclass's DoExport and then
 * either NotifyJobDone or, if DoExport throws, logs the error and calls NotifyJobFailed; the
 * exception is not rethrown. Both notifiers use the notification settings captured in the
 * constructor and may send a mail, write to the Windows event log, or both. Each channel has its
 * own try/catch, so a failing channel is only logged and does not stop the other one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Common.Logging;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Jobs;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.CommandLineParser.Arguments;

namespace Jalbeno.Export
{
    public abstract class ExportJobBase : IJob
    {
        #region Fields

        private readonly ILog m_log;
        private readonly ISettingsService m_settingsService;
        private readonly ExportNotificationSettings m_notificationSettings;

        #endregion

        #region Constructors

        protected ExportJobBase(ILog log, ISettingsService settingsService)
        {
            m_log = log;
            m_settingsService = settingsService;
            // The settings are read once here, so later changes to the stored notification
            // settings only affect jobs constructed afterwards.
            m_notificationSettings = settingsService.GetGlobalSettingOrNew<ExportNotificationSettings>();
        }

        #endregion

        #region IJob Members

        [NotNull]
        [LocalizationRequired]
        public abstract string Name { get; }

        [CanBeNull]
        [LocalizationRequired]
        public abstract string Description { get; }

        [NotNull]
        public abstract IEnumerable<Argument> GetArguments();

        /// <summary>
        /// Subclasses do the actual work here; Run turns any exception from it into a failure
        /// notification instead of letting it escape.
        /// </summary>
        protected abstract void DoExport(IEnumerable<Argument> parsedArguments);

        public void Run(IEnumerable<Argument> parsedArguments)
        {
            try
            {
                DoExport(parsedArguments);
            }
            catch (Exception e)
            {
                m_log.Error(m => m("Export failed."), e);
                NotifyJobFailed(e);
                // Returning here skips NotifyJobDone, so a failed export produces only the failure
                // notification, and the caller of Run sees no exception.
                return;
            }

            NotifyJobDone();
        }

        #endregion

        #region NotificationWrapper

        private void NotifyJobDone()
        {
            if (m_notificationSettings.SendEmailEnabled)
            {
                // A success mail needs both the enabled flag and the ExportDone condition; with
                // any other condition value, nothing is sent on success.
                if (m_notificationSettings.SendEmailCondition == ExportNotifyCondition.ExportDone)
                {
                    try
                    {
                        SendMail(
                            string.Format(Properties.Resources.ExportJobBase_NotifyJobDoneMailSubject, Name),
                            string.Format(Properties.Resources.ExportJobBase_NotifyJobDoneMailMessage, Name)
                        );
                    }
                    catch (Exception e)
                    {
                        m_log.Error(m => m("NotifyJobDone via mail failed"), e);
                    }
                }
            }

            if (m_notificationSettings.WriteToLogEnabled)
            {
                if (m_notificationSettings.WriteToLogCondition == ExportNotifyCondition.ExportDone)
                {
                    try
                    {
                        WriteToEventLog(Properties.Resources.ExportJobBase_NotifyJobDoneEventLogText, EventLogEntryType.Information);
                    }
                    catch (Exception e)
                    {
                        m_log.Error(m => m("NotifyJobDone via event log failed"), e);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike NotifyJobDone, this checks only the enabled flags and not the conditions, so a
        /// failure is reported on every enabled channel whatever SendEmailCondition or
        /// WriteToLogCondition holds.
        /// </summary>
        private void NotifyJobFailed(Exception exception)
        {
            if (m_notificationSettings.SendEmailEnabled)
            {
                try
                {
                    // The message resource receives three arguments in this order: job name,
                    // exception message and stack trace.
                    var messageText = string.Format(Properties.Resources.ExportJobBase_NotifyJobFailedMailMessage, Name, exception.Message, exception.StackTrace);
                    SendMail(
                        string.Format(Properties.Resources.ExportJobBase_NotifyJobFailedMailSubject, Name),
                        messageText
                    );
                }
                catch (Exception e)
                {
                    m_log.Error(m => m("NotifyJobFailed via mail failed"), e);
                }
            }

            if (m_notificationSettings.WriteToLogEnabled)
            {
                try
                {
                    WriteToEventLog(string.Format(Properties.Resources.ExportJobBase_NotifyJobFailedEventLogText, Name, exception.Message, exception.StackTrace), EventLogEntryType.Error);
                }
                catch (Exception e)
                {
                    m_log.Error(m => m("NotifyJobFailed via event log failed"), e);
                }
            }
        }

        #endregion

        #region SmallHelper

        private void SendMail(string subject, string message)
        {
            // A new mailer is created for every message from the system notification configuration
            // in the settings service.
            IMailerService mailer = SmtpMailerService.CreateForSystemNotifications(m_settingsService);
            // The message goes only to the single configured EmailReceiver address.
            mailer.SendMailTo(new[] { m_notificationSettings.EmailReceiver }, null, null, subject, message, null, false);
        }

        private void WriteToEventLog(string message, EventLogEntryType entryType)
        {
            // The source is registered under the Application log on first use; creating an event
            // source usually needs administrative rights, and any exception here is caught and
            // logged by the caller.
            if (!EventLog.SourceExists("Jalbeno"))
                EventLog.CreateEventSource("Jalbeno", "Application");
            EventLog.WriteEntry("Jalbeno", message, entryType);
        }

        #endregion
    }
}
