/*
 * Runs caller-supplied save and open handlers on a chosen file under a common error policy. The
 * public methods pick the target, either directly or through a SaveFileDialog or OpenFileDialog
 * owned by the main window, and pass it to Execute. Execute logs a failure and then, depending on
 * FileErrorAction, retries under a free alternative name, shows the error or stays silent. Results
 * are Successful, Failed or Cancelled, and Save is the only caller that has handler exceptions
 * rethrown.
 */
using Common.Logging;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Jalbeno.Core.Services
{
    public class FileService : IFileService
    {
        private readonly ILog m_log;
        private readonly IMessageService m_messageService;
        private readonly IMainWindow m_mainWindow;

        public FileService(ILog log, IMessageService messageService, IMainWindow mainWindow)
        {
            m_messageService = messageService;
            m_mainWindow = mainWindow;
            m_log = log;
        }

        public FileOperationResult SaveAs(string fileName, FileOperationHandler operationHandler, FileErrorAction fileErrorAction,
            string dialogFilter, bool ensureFileHasFilterExtension = true, int filterIndex = 0)
        {
            // The dialog opens in the given file's folder with its name filled in; an empty name
            // gives an empty start.
            using var dialog = new SaveFileDialog
            {
                Filter = dialogFilter,
                FilterIndex = filterIndex,
                FileName = string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetFileName(fileName),
                InitialDirectory = string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetDirectoryName(fileName) ?? string.Empty,
                OverwritePrompt = true
            };
            if (dialog.ShowDialog(Owner) != DialogResult.OK)
            {
                return FileOperationResult.Cancelled;
            }

            // The extension check uses the filter index the user ended up on, not the one passed
            // in.
            string target = ensureFileHasFilterExtension ? WithFilterExtension(dialog.FileName, dialogFilter, dialog.FilterIndex) : dialog.FileName;
            return Execute(target, operationHandler, fileErrorAction, Resources.FileService_SaveFailedDefaultMessage, false);
        }

        public FileOperationResult Save(string fileName, FileOperationHandler operationHandler, FileErrorAction fileErrorAction)
        {
            // No dialog is shown here. A failure is reported with the file name in the message,
            // unless the action is None, and is then rethrown to the caller.
            return Execute(fileName, operationHandler, fileErrorAction, string.Format(Resources.FileService_SaveFileFailedMessage, fileName), true);
        }

        public FileOperationResult Open(FileOperationHandler operationHandler, FileErrorAction fileErrorAction, string dialogFilter)
        {
            return Open(null, operationHandler, fileErrorAction, dialogFilter);
        }

        /// <summary>
        /// An existing file is opened at once; otherwise (or when it fails and an alternative is wanted) the user picks one.
        /// </summary>
        public FileOperationResult Open(string fileName, FileOperationHandler operationHandler, FileErrorAction fileErrorAction, string dialogFilter)
        {
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                // On the first try with an existing file, UseAlternative becomes None, so a
                // failure there is silent and no renamed file is tried; the dialog follows
                // instead. Any other action returns its result directly.
                var result = Execute(fileName, operationHandler, fileErrorAction == FileErrorAction.UseAlternative ? FileErrorAction.None : fileErrorAction,
                    Resources.FileService_OpenFailedDefaultMessage, false);
                if (result == FileOperationResult.Successful || fileErrorAction != FileErrorAction.UseAlternative)
                {
                    return result;
                }
            }

            using var dialog = new OpenFileDialog
            {
                Title = Resources.FileService_OpenFileDialogTitle,
                Filter = string.IsNullOrEmpty(dialogFilter) ? Resources.FileService_AllFilesFileFilter : dialogFilter + "|" + Resources.FileService_AllFilesFileFilter,
                FileName = string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetFileName(fileName),
                CheckFileExists = true
            };
            if (dialog.ShowDialog(Owner) != DialogResult.OK)
            {
                return FileOperationResult.Cancelled;
            }

            // The file chosen in the dialog is run with the caller's action unchanged.
            return Execute(dialog.FileName, operationHandler, fileErrorAction, Resources.FileService_OpenFailedDefaultMessage, false);
        }

        /// <summary>
        /// Null without a main window; Control.FromHandle also returns null when the handle belongs
        /// to no WinForms control.
        /// </summary>
        [Jalbeno.Framework.Annotations.CanBeNull]
        private IWin32Window Owner => m_mainWindow == null ? null : Control.FromHandle(m_mainWindow.Handle);

        /// <summary>
        /// Runs the handler. On failure: InformOnly shows the error, UseAlternative tries the next free name beside the
        /// file ("name (1).ext", ...), None stays silent; rethrow passes the failure on after that.
        /// </summary>
        private FileOperationResult Execute(string fileName, FileOperationHandler operationHandler, FileErrorAction fileErrorAction, string message, bool rethrow)
        {
            try
            {
                operationHandler(fileName);
                return FileOperationResult.Successful;
            }
            catch (Exception exception)
            {
                m_log.Error(m => m("File operation on '{0}' failed.", fileName), exception);
                // Only one alternative name is tried. If it also fails, its exception replaces the
                // first one in the error message shown.
                if (fileErrorAction == FileErrorAction.UseAlternative && !string.IsNullOrEmpty(fileName))
                {
                    string alternative = GetAlternativeFileName(fileName);
                    try
                    {
                        operationHandler(alternative);
                        return FileOperationResult.Successful;
                    }
                    catch (Exception alternativeException)
                    {
                        m_log.Error(m => m("File operation on '{0}' failed.", alternative), alternativeException);
                        exception = alternativeException;
                    }
                }

                if (fileErrorAction != FileErrorAction.None)
                {
                    m_messageService.ShowError(message, exception, Owner);
                }

                if (rethrow)
                {
                    // A bare throw rethrows the exception this catch clause caught, which is the
                    // first failure, even though the exception variable was reassigned above.
                    throw;
                }

                return FileOperationResult.Failed;
            }
        }

        private static string GetAlternativeFileName(string fileName)
        {
            string directory = Path.GetDirectoryName(fileName) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            string candidate;
            int i = 1;
            do
            {
                // Counts up from 1 until no file has the name: report.xlsx becomes "report
                // (1).xlsx", or "report (2).xlsx" when that already exists.
                candidate = Path.Combine(directory, $"{name} ({i++}){extension}");
            } while (File.Exists(candidate));
            return candidate;
        }

        /// <summary>
        /// Gives the file the extension of the chosen filter ("Excel|*.xlsx" with index 1 gives ".xlsx") when it has another.
        /// </summary>
        private static string WithFilterExtension(string fileName, string dialogFilter, int filterIndex)
        {
            string[] parts = (dialogFilter ?? string.Empty).Split('|');
            // Filter strings alternate description and pattern, and FilterIndex is 1-based, so the
            // pattern for index n sits at 2n-1, with 0 treated as 1. For "Excel|*.xlsx|CSV|*.csv",
            // index 2 gives 3, which is "*.csv".
            int patternIndex = (Math.Max(filterIndex, 1) - 1) * 2 + 1;
            if (patternIndex >= parts.Length)
            {
                return fileName;
            }

            // Only the first of several patterns such as "*.xlsx;*.xls" is used. A wildcard
            // extension such as ".*", or one that already matches the file ignoring case, leaves
            // the name unchanged.
            string extension = Path.GetExtension(parts[patternIndex].Split(';').First().Trim());
            if (string.IsNullOrEmpty(extension) || extension.Contains('*') || string.Equals(Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase))
            {
                return fileName;
            }

            // The extension is appended, not swapped: "report.txt" with the CSV filter becomes
            // "report.txt.csv".
            return fileName + extension;
        }
    }
}
