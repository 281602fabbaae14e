/*
 * Runs one wage data export as a self-contained task. The constructor looks up the export provider
 * named in the profile and configures it. Run then creates the export folder, wires the provider's
 * error and progress events to this task, calls the provider's export, keeps its protocol and,
 * when the profile asks for it, mails the exported files. The error log and protocol from the most
 * recent Run stay available afterwards through the two getter methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Export;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.Core.Interfaces;
using System.Threading;
using Jalbeno.Framework.Mail;

namespace Jalbeno.Perso.Export
{
    /// <summary>
    /// this class is used to seperate the ithae task from the asynchronous processing logic.
    /// it can be passed to a background worker
    /// </summary>
    public class ExportWageDataTask : ITask
    {
        private readonly ExportWageDataConfiguration m_exportConfiguration;
        private readonly IWageDataExportProvider m_provider;
        /// <summary>
        /// Null until the first Run; each Run replaces it with a fresh builder, so GetLastErrorLog
        /// returns only that run's errors.
        /// </summary>
        private StringBuilder m_errorLog;
        /// <summary>
        /// Set only after the provider's export returns, so if ExportData throws this keeps the
        /// protocol of the previous run, or null if there was none.
        /// </summary>
        private WageExportProtocol m_protocol;

        public ExportWageDataTask(ExportWageDataConfiguration exportConfiguration)
        {
            m_exportConfiguration = exportConfiguration;
            var manager = Dependency.Resolve<IWageDataExportManager>();
            // The profile stores the provider by name; an unknown name yields null and the task
            // cannot be built.
            m_provider = manager.GetProvider(m_exportConfiguration.ExportProfile.ExportProvider);
            if (m_provider == null)
            {
                throw new ArgumentException(string.Format(Resources.ExportWageDataTask_ExportProviderNotFound, m_exportConfiguration.ExportProfile.ExportProvider));
            }

            var exportInfo = manager.GetExportInfo(m_exportConfiguration.ExportProfile.ExportProvider);
            // The raw settings string from the profile is handed over only when the provider
            // declares itself configurable; a missing export info skips configuration entirely.
            if (exportInfo != null && exportInfo.IsConfigurable)
            {
                m_provider.Configure(exportConfiguration.ExportProfile.ExportProviderSettings);
            }
        }

        #region Implementation of ITask

        public bool SupportsCancellation
        {
            get
            {
                return m_provider.SupportsCancellation;
            }
        }

        public bool SupportsProgressNotification
        {
            get
            {
                return m_provider.SupportsProgressNotification;
            }
        }

        public string GetLastErrorLog()
        {
            // Before any Run there is no log, so an empty string is returned rather than null.
            if (m_errorLog == null)
            {
                return string.Empty;
            }

            return m_errorLog.ToString();
        }

        public WageExportProtocol GetLastProtocol()
        {
            return m_protocol;
        }

        private void OnProgressChanged(ProgressChangedEventArgs args)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, args);
            }
        }

        private void provider_ExportError(string error)
        {
            m_errorLog.AppendLine(error);
        }

        private void provider_ExportProgressChanged(string text, int percent)
        {
            var args = new ProgressChangedEventArgs(percent, text);
            OnProgressChanged(args);
        }

        public bool ReportProgress { get; set; }

        public void Run()
        {
            var folder = m_exportConfiguration.GetExportFolder();
            if (!folder.Exists)
            {
                folder.Create();
            }

            // ReportProgress is copied once so the handler removed in the finally block matches
            // the one added, even if the property changes while the export runs.
            var reportProgress = ReportProgress;
            if (reportProgress) { m_provider.ExportProgressChanged += provider_ExportProgressChanged; }
            m_errorLog = new StringBuilder();
            // The error handler is attached on every run, and provider_ExportError depends on the
            // log created just above existing.
            m_provider.ExportError += provider_ExportError;
            try
            {
                var result = m_provider.ExportData(m_exportConfiguration);
                m_protocol = m_provider.GetProtocol();

                if (m_exportConfiguration.ExportProfile.SendMailSettings.MailExportedFilesEnabled)
                {
                    SendFilesToMailingLists(result, m_exportConfiguration.ExportProfile.SendMailSettings);
                }
            }
            finally
            {
                // Detaching in finally keeps handlers from piling up on the provider across runs,
                // even when the export throws.
                if (reportProgress) { m_provider.ExportProgressChanged -= provider_ExportProgressChanged; }
                m_provider.ExportError -= provider_ExportError;
            }
        }

        private void SendFilesToMailingLists(ExportResult result, SendMailSettings sendMailSettings)
        {
            // Loads the mailing lists available to this module and keeps only those whose ids
            // appear in the profile's receiver list; receiver ids with no matching list are
            // ignored.
            var selectableMailingLists = new ts_DataMailingList_C(ts_evt.aktConnection, false, ts_Module.Perso);
            var targetsLookup = new HashSet<int>(sendMailSettings.MailingReceivers);
            var targetLists = selectableMailingLists.Where(m => targetsLookup.Contains(m.MailingListId));

            var mailerService = Dependency.Resolve<IMailerService>();

            // The subject is built from the profile name and the current local time.
            var subject = string.Format(Resources.ExportWageDataTask_EmailSubject, m_exportConfiguration.ExportProfile.Name, DateTime.Now);
            var attachments = result.ExportedFiles.GetAttachmentInfo();

            // Mail is sent on a separate single-threaded-apartment thread that is never joined, so
            // Run returns without waiting for delivery.
            var thread = new Thread(() => mailerService.SendMailTo(targetLists, subject, string.Empty, attachments));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        #endregion

        public event ProgressChangedEventHandler ProgressChanged;
    }
}
