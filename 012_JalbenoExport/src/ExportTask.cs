/*
 * Runs one stored export definition from start to finish. It looks up the plugin by the
 * definition's ExportClass, runs it while forwarding its progress events, and may pack the
 * produced files into a zip in the export directory. It may then upload either that zip or the
 * original files. The three constructors build the same state from a definition, from explicit
 * services, or by loading a definition by name, and they resolve a file transfer provider only
 * when the definition names one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Common.Logging;
using ICSharpCode.SharpZipLib.Zip;
using Jalbeno.Core;
using Jalbeno.Core.FileTransfer;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export
{
    /// <summary>
    ///     Task for performing an export
    /// </summary>
    public class ExportTask : ITask
    {
        #region Fields

        private readonly IPlanExport m_export;
        private readonly ILog m_log;
        private readonly IExportManager m_exportManager;

        /// <summary>
        /// This is null when the definition has no provider id or when null is passed in, and it is
        /// only used by UploadFiles.
        /// </summary>
        [CanBeNull]
        private readonly IFileTransferProvider m_fileTransferProvider;

        #endregion

        #region Constructors

        /// <summary>
        ///     Init a new instance of the ExportTask class
        /// </summary>
        /// <param name="export">Export that should be processed</param>
        public ExportTask(IPlanExport export)
        {
            m_export = export;
            m_log = Core.InversionOfControl.Dependency.Resolve<ILog>();
            m_exportManager = Core.InversionOfControl.Dependency.Resolve<IExportManager>();
            if (m_export.FileTransferSettings.FileTransferProviderId != null)
                m_fileTransferProvider = Core.InversionOfControl.Dependency.Resolve<IFileTransferProvider>(m_export.FileTransferSettings.FileTransferProviderId);
        }

        /// <summary>
        /// Init another instance of the export task class
        /// </summary>
        /// <param name="export">Export object</param>
        /// <param name="log">Logger for logging during export</param>
        /// <param name="exportManager">Service class for working with export definitions</param>
        /// <param name="fileTransferProvider">Service for transferring files to a remote location</param>
        public ExportTask(IPlanExport export, ILog log, IExportManager exportManager, IFileTransferProvider fileTransferProvider)
        {
            m_log = log;
            m_export = export;
            m_exportManager = exportManager;
            m_fileTransferProvider = fileTransferProvider;
        }

        /// <summary>
        ///     Init a new instance of the ExportTask class
        /// </summary>
        /// <param name="exportName">Name of export that should be loaded and processed</param>
        public ExportTask(string exportName)
        {
            // Takes the first definition matching the name; an unknown name throws
            // ArgumentException before any service is resolved.
            m_export = new ts_DataPlanExport_C(DataClasses.Global.ts_evt.aktConnection, exportName).FirstOrDefault();
            if (m_export == null)
                throw new ArgumentException(string.Format(Properties.Resources.ExportTask_ExportWithGivenNamenNotFound, exportName));
            m_log = Core.InversionOfControl.Dependency.Resolve<ILog>();
            m_exportManager = Core.InversionOfControl.Dependency.Resolve<IExportManager>();
            if (m_export.FileTransferSettings.FileTransferProviderId != null)
                m_fileTransferProvider = Core.InversionOfControl.Dependency.Resolve<IFileTransferProvider>(m_export.FileTransferSettings.FileTransferProviderId);
        }

        #endregion

        #region ITask Members

        /// <summary>
        ///     Gets or sets whether the export reports its progress
        /// </summary>
        public bool ReportProgress { get; set; }

        /// <summary>
        ///     Run the export and upload files if necessary
        /// </summary>
        public void Run()
        {
            // The plugin is found by the versioned name stored in ExportClass. ReportsProgress is
            // copied before the export starts, so the plugin decides whether it raises events.
            var exportInstance = m_exportManager.GetActivityExport(m_export.ExportClass);
            exportInstance.ReportsProgress = ReportProgress;
            
            // The handler is attached only while DoExport runs, so this task does not forward
            // events from later uses of the same plugin instance.
            exportInstance.ProgressChanged += ProviderProgressChanged;
            var exportResult = exportInstance.DoExport(m_export);
            exportInstance.ProgressChanged -= ProviderProgressChanged;

            // try zipping
            var filesToUpload = exportResult.ExportedFiles;
            var exportDir = m_export.GetResolvedExportPath();
            var zipSettings = m_export.ZipSettings;
            // When zipping, only the zip is uploaded. An empty ZipName falls back to the
            // definition name plus .zip, so Weekly becomes Weekly.zip, and placeholders are
            // resolved afterwards in ZipFiles.
            if (zipSettings.ZipFiles)
            {
                // assure name
                if (string.IsNullOrEmpty(zipSettings.ZipName))
                    zipSettings.ZipName = m_export.Name + ".zip";

                // create zip
                var zipFileFullName = ZipFiles(exportDir, zipSettings, exportResult.ExportedFiles);

                // upload zip
                filesToUpload = new [] { zipFileFullName };
            }

            // try upload
            var fileTransferSettings = m_export.FileTransferSettings;
            // The upload is skipped without error when it is disabled or the settings do not
            // validate; the exported files stay in the export directory either way.
            if (!fileTransferSettings.UploadFile || !fileTransferSettings.Validate())
                return;

            try
            {
                UploadFiles(exportDir, fileTransferSettings, filesToUpload);
            }
            catch (Exception e)
            {
                m_log.Error(m => m("File upload failed!"), e);
                // The error is logged and then rethrown, so the caller still sees the upload
                // failure.
                throw;
            }
        }

        private void UploadFiles(string path, Jalbeno.DataClasses.FileTransfer.FileTransferSettings fileTransferSettings, string[] filesToUpload)
        {
            // Connect, upload and disconnect use one client, and the using block disposes it even
            // if the upload throws; the files are sent to the configured remote Directory.
            using (var client = m_fileTransferProvider.CreateClient(fileTransferSettings))
            {
                client.Connect();
                client.UploadFilesToFolder(path, filesToUpload, fileTransferSettings.Directory);
                client.Disconnect();
            }
        }

        private string ZipFiles(string path, ZipSettings zipSettings, IEnumerable<string> files)
        {
            try
            {
                // The zip name may contain placeholders such as a timestamp, so each run can write
                // a differently named archive.
                var resolvedZipName = ExportTools.ReplacePlaceholder(zipSettings.ZipName);
                var decryptedPassword = ts_Crypto.Decrypt(zipSettings.ZipPassword);
                var zipFullname = Path.Combine(path, resolvedZipName);

                // The offset strips the export folder and its separator from each file path, so
                // entries are stored relative to that folder. For example, C:\out gives offset 7
                // and turns C:\out\a.csv into a.csv, and C:\out\ gives the same offset. Every file
                // is expected to lie under path.
                var folderOffset = path.Length + (path.EndsWith(Path.DirectorySeparatorChar) ? 0 : 1);
                using (var fsOut = File.Create(zipFullname))
                using (var zipStream = new ZipOutputStream(fsOut))
                {
                    // Level 9 is the strongest compression, and with Zip64 off the archive stays
                    // in the classic zip format.
                    zipStream.SetLevel(9);
                    zipStream.UseZip64 = UseZip64.Off;
                    zipStream.Password = decryptedPassword;

                    foreach (var filename in files)
                    {
                        var fileInfo = new FileInfo(filename);
                        var entry = new ZipEntry(ZipEntry.CleanName(filename.Substring(folderOffset)))
                        {
                            DateTime = fileInfo.LastWriteTime
                        };
                        // Entries are AES-256 encrypted only when a password was decrypted; with a
                        // null password the archive is not encrypted.
                        if (decryptedPassword != null)
                        {
                            entry.AESKeySize = 256;
                        }
                        zipStream.PutNextEntry(entry);
                        using (var fsInput = fileInfo.OpenRead())
                        {
                            fsInput.CopyTo(zipStream);
                            fsInput.Close();
                        }
                    }
                    // Finish writes the zip's central directory; without it the file would not be
                    // a readable archive.
                    zipStream.Finish();
                    zipStream.Close();
                }
                // return full filename of created zip file
                return zipFullname;
            }
            catch (Exception e)
            {
                m_log.Error(m => m("Zip compression failed!"), e);
                throw;
            }
        }

        /// <summary>
        ///     Fires when progress is changed
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Passes the plugin's progress on unchanged, with this task as the sender.
        /// </summary>
        private void ProviderProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        #endregion
    }
}
