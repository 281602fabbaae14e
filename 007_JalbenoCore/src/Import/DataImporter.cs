/*
 * Runs a data import in a fixed order. It validates the settings and calls the Configure hook,
 * logs the configuration and resolves the text encoding. It then collects files from the file
 * system, an HTTP download loop or a REST endpoint, passes each file to the subclass's
 * ImportFromFile, applies the after-import file action and sums the results into the log.
 * Subclasses supply file selection, download naming and per-file parsing, and virtual hooks let
 * them rewrite URLs, continue downloads and finish up. One StringBuilder carries the log through
 * every step; it is stored in Log and written to a file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Jalbeno.Core.Import.DataProvider;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using DateTime = System.DateTime;

namespace Jalbeno.Core.Import
{
    /// <summary>Describes a data importer</summary>
    public abstract class DataImporter : IDataImporter
    {
        /// <summary>
        /// Table reader shared by GetTableFromFile and GetSettings. The REST attachment path in
        /// Download creates its own separate DataTableFileDataImporter rather than using this one.
        /// </summary>
        protected readonly DataTableFileDataImporter m_dataImporter = new DataTableFileDataImporter();
        /// <summary>Gets the import log.</summary>
        public string Log { get; private set; }

        #region Overrided (actual dataimporter code)
        /// <summary>Gets the name of the file to which the file will be copied to after downloading from a web address.</summary>
        /// <returns></returns>
        protected abstract string GetDownloadTargetFileName();

        /// <summary>Gets an enumerator for all files which should be imported from a specific directory.</summary>
        /// <param name="directory">The directory.</param>
        /// <returns>An enumerator for the files to import.</returns>
        protected abstract IEnumerable<FileInfo> GetFilesToImport(DirectoryInfo directory);

        /// <summary>Imports data from a specific file.</summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileEncoding">The file encoding.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="logBuilder">The log builder.</param>
        /// <returns>The result.</returns>
        protected abstract FileImportResult ImportFromFile(string fileName, Encoding fileEncoding, IDataImportSettings settings, StringBuilder logBuilder);

        /// <summary>
        /// Hook called after all files are processed in Import, with the same log builder, and also
        /// at the end of the public GetFiles. The default does nothing.
        /// </summary>
        protected virtual void FinalizeImport(IDataImportController importController, IDataImportSettings settings, StringBuilder stringBuilder)
        {
        }

        /// <summary>
        /// Used to determine if there are more files to download. Perfect for Http downloads using "index=1" in the query string
        /// to iterate through the queries until the returned string is empty. 
        /// </summary>
        /// <param name="targetFile">The downloaded file.</param>
        /// <param name="uri">The server uri.</param>
        /// <returns>
        /// True if there is more data to download.
        /// </returns>
        protected virtual bool HasMoreFilesToDownLoad(string targetFile, ref Uri uri)
        {
            // The default ends the HTTP download loop after one file. An override returning true
            // may also replace uri through the ref parameter, so the next pass of GetFilesFromHttp
            // fetches a different address.
            return false;
        }

        /// <summary>
        /// Downloads the file from the specified URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="targetFile">The target file.</param>
        private void DownloadFile(Uri url, string targetFile)
        {
            // validate remote certificate
            // we should only accept the certificate if it is for the url provided
            RemoteCertificateValidationCallback callback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                #pragma warning disable SYSLIB0014
                // Accepts the server certificate only when there are no policy errors and the
                // sender is an HttpWebRequest whose address equals the url being downloaded. Any
                // other sender is rejected.
                var request = sender as HttpWebRequest;
                if (sslPolicyErrors == SslPolicyErrors.None && request != null && (request.Address.Equals(url)))
                    return true;
                return false;
                #pragma warning restore SYSLIB0014
            };

            RemoteCertificateValidationCallback tmpCallback = null;
            try
            {
                // The process-wide callback is saved here and put back in the finally block, so
                // the temporary callback applies only while this download runs, even when the
                // download throws.
                tmpCallback = ServicePointManager.ServerCertificateValidationCallback;
                ServicePointManager.ServerCertificateValidationCallback = callback;

                using (var client = new HttpClient())
                {
                    var response = client.GetAsync(url).GetAwaiter().GetResult();
                    // A failed status code throws, so the caller logs it and adds no file to
                    // the list of files to import.
                    response.EnsureSuccessStatusCode();
                    // FileMode.Create truncates an existing file with the same name. The body is
                    // written only after the status check has passed.
                    using (var stream = File.Open(targetFile, FileMode.Create, FileAccess.Write))
                    {
                        response.Content.CopyToAsync(stream).GetAwaiter().GetResult();
                    }
                }
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = tmpCallback;
            }
        }

        /// <summary>
        /// Prepares the URL for download by manipulating the original URL.
        /// </summary>
        /// <param name="sourceFileUrl">URL to prepare.</param>
        /// <returns>Prepared URL</returns>
        protected virtual Uri PrepareDownloadUrl(string sourceFileUrl)
        {
            // The default passes the setting through unchanged. A URL that cannot be parsed throws
            // here, and GetFilesFromHttp logs the error and downloads nothing.
            return new Uri(sourceFileUrl);
        }

        #endregion

        #region Import
        /// <summary>Imports the data for the given data import settings.</summary>
        /// <param name="importController">The import controller performing the data import.</param>
        /// <param name="settings">The settings.</param>
        public void Import(IDataImportController importController, IDataImportSettings settings)
        {
            // Validation runs first and throws on invalid settings. In that case nothing is logged
            // or imported, and Log keeps its previous value.
            InitializeImport(importController, settings);

            var logBuilder = new StringBuilder();
            logBuilder.AppendFormat(Resources.DataImporter_ImportLogPhrase_Header, DateTime.Now).AppendLine();

            // log configuration
            LogConfiguration(logBuilder, settings);

            // start import
            logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_StartingImport);

            // The encoding is resolved once before the loop and used for every file.
            var fileEncoding = GetFileEncoding(importController, settings);
            var importFiles = GetFiles(settings, logBuilder);
            var result = new FileImportResult();
            foreach (var importFile in importFiles)
            {
                // Each file is imported and then at once deleted, moved or left alone. A timestamp
                // is added to moved file names only for file-system imports, because downloaded
                // targets already got one from AppendTimeStamp when they were created.
                result.Add(ImportFromFile(importFile.FileName, fileEncoding, settings, logBuilder));
                var addTimestampToFilename = settings.ImportSource == ImportSource.FileSystem;
                DoPostAction(settings, importFile.FileName, addTimestampToFilename, logBuilder);
            }

            // result has collected the outcome of every file through Add, and its totals are
            // summarised here.
            AppendResultToLog(logBuilder, result);

            FinalizeImport(importController, settings, logBuilder);

            // Log must be set before WriteLog, because WriteLogFile writes the Log property, not
            // the builder.
            Log = logBuilder.ToString();
            WriteLog(settings);
        }

        /// <summary>
        /// Writes a finish line, then one line each for the imported, deleted, skipped and error
        /// counts. It is static and needs no importer instance.
        /// </summary>
        public static void AppendResultToLog(StringBuilder logBuilder, FileImportResult result)
        {
            logBuilder
                .AppendLine(Resources.DataImporter_ImportLogPhrase_ImportFinnished)
                .AppendLine(string.Format(Resources.DataImporter_ImportLogPhrase_DataImportedSummary, result.NumImported))
                .AppendLine(string.Format(Resources.DataImporter_ImportLogPhrase_DataDeletedSummary, result.NumDeleted))
                .AppendLine(string.Format(Resources.DataImporter_ImportLogPhrase_DataSkippedSummary, result.NumSkipped))
                .AppendLine(string.Format(Resources.DataImporter_ImportLogPhrase_DataErrorsSummary, result.NumErrors));
        }

        private void WriteLog(IDataImportSettings settings)
        {
            // The log goes next to the moved files when the action is MoveFile. Otherwise it goes
            // to the download folder, which is the system temp path when DownloadTargetFolder is
            // empty or "%temp%". This applies to file-system imports too.
            if (settings.AfterImportAction == FileAction.MoveFile)
            {
                WriteLogFile(settings.MoveFileTargetFolder);
            }
            else
            {
                WriteLogFile(settings.GetDownloadTargetFolder());
            }
        }
        #endregion

        #region GetFiles
        /// <summary>Gets the files.</summary>
        /// <param name="importController">The import controller performing the data import.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="logBuilder">The log builder.</param>
        /// <returns>The file names.</returns>
        [NotNull, ItemNotNull]
        public IList<FileWithSettings> GetFiles(IDataImportController importController, IDataImportSettings settings, StringBuilder logBuilder)
        {
            // Lets a caller list the files without importing them. The same validation and
            // Configure run before collection, and FinalizeImport runs after it.
            InitializeImport(importController, settings);
            var result = GetFiles(settings, logBuilder);
            FinalizeImport(importController, settings, logBuilder);
            return result;
        }

        [NotNull, ItemNotNull]
        private IList<FileWithSettings> GetFiles(IDataImportSettings settings, StringBuilder logBuilder)
        {
            // Each source has its own collector, and an ImportSource value other than these three
            // throws.
            switch (settings.ImportSource)
            {
                case ImportSource.FileSystem:
                    return GetFilesFromFileSystem(settings, logBuilder);
                case ImportSource.Http:
                    return GetFilesFromHttp(settings, logBuilder);
                case ImportSource.Rest:
                    return GetFilesFromRest(settings, logBuilder);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets the Table from the specified file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="result">The resulting FileImportResult.</param>
        /// <param name="logBuilder">The logging string builder.</param>
        /// <returns>
        /// The table if successful, otherwise a null will be returned.
        /// </returns>
        [CanBeNull]
        public DataTable GetTableFromFile(string file, DataImportFileFormatSettings settings, ref FileImportResult result, ref StringBuilder logBuilder)
        {
            // Forwards to the shared reader, passing result and logBuilder through by ref.
            return m_dataImporter.GetTable(file, settings, ref result, ref logBuilder);
        }

        public DataImportFileFormatSettings GetSettings(string file)
        {
            return m_dataImporter.GetSettings(file);
        }

        [NotNull, ItemNotNull]
        private IList<FileWithSettings> GetFilesFromFileSystem(IDataImportSettings settings, StringBuilder logBuilder)
        {
            IList<FileWithSettings> result = new List<FileWithSettings>();
            // SourceDirectory is used as given. The subclass's GetFilesToImport decides which
            // files qualify, and only their full paths are kept.
            var directory = new DirectoryInfo(settings.SourceDirectory);
            foreach (FileInfo f in GetFilesToImport(directory))
            {
                result.Add(new FileWithSettings { FileName = f.FullName });
            }

            return result;
        }

        [NotNull, ItemNotNull]
        private IList<FileWithSettings> GetFilesFromHttp(IDataImportSettings settings, StringBuilder logBuilder)
        {
            IList<FileWithSettings> result = new List<FileWithSettings>();
            // The target folder is created first, because every download in the loop writes into
            // it.
            ts_FileTools.EnsureDirectoryExists(settings.GetDownloadTargetFolder());

            Uri uri = null;
            try
            {
                // If the URL cannot be prepared, uri stays null. The loop below then exits before
                // its first download, and an empty list is returned.
                uri = PrepareDownloadUrl(settings.SourceFileUrl);
            }
            catch (Exception ex)
            {
                logBuilder.AppendLine(Resources.DataImporter_LogText_DownloadFailed);
                AppendExceptionLogText(logBuilder, ex);
                logBuilder.AppendLine(Resources.DataImporter_LogText_ImportWillBeCanceled);
            }
            
            var hasMore = true;
            int index = 0;
            while (hasMore)
            {
                if (uri == null) break;

                logBuilder.AppendLine(string.Format(Resources.DataImporter_LogText_DownloadingFile, uri));
                // index is incremented before use, so the first file gets the prefix 1 and the
                // second gets 2. For example, with a download name of data.csv the first target is
                // the folder plus 1data.csv, with a timestamp added by AppendTimeStamp.
                index++;
                var tmpIndex = index.ToString();
                string target = ts_FileTools.AppendTimeStamp(Path.Combine(settings.GetDownloadTargetFolder(), tmpIndex + GetDownloadTargetFileName()));
                try
                {
                    DownloadFile(uri, target);
                }
                catch (Exception ex)
                {
                    logBuilder.AppendLine(Resources.DataImporter_LogText_DownloadFailed);
                    AppendExceptionLogText(logBuilder, ex);
                    logBuilder.AppendLine(Resources.DataImporter_LogText_ImportWillBeCanceled);
                    // we do not want to import if we have an exception
                    break;
                }
                // Only successfully downloaded files are added. A failed download stops the loop,
                // but files fetched in earlier passes stay in the list and are still imported.
                result.Add(new FileWithSettings { FileName = target });

                // The override decides whether to continue and may advance uri. With the default,
                // exactly one download is attempted.
                hasMore = HasMoreFilesToDownLoad(target, ref uri);
            }

            return result;
        }

        public void DoPostImportEvents(IDataImportSettings settings, string baseUri, DataRow row, StringBuilder logBuilder)
        {
            // Only REST imports trigger these remote DELETE calls; for other sources the method
            // does nothing.
            if (settings.ImportSource == ImportSource.Rest)
            {
                var httpClient = GetHttpClient(settings);
                var id = row["id"].ToString();
                // For example, a baseUri B and a row id of 7 give B/application/7. Each attachment
                // is deleted at B/application/7/attachment/{name} before the application itself.
                var applicationUrl = baseUri + "/application/" + id;
                MappedFieldDataImportSettings mappedFieldDataImportSettings = settings as MappedFieldDataImportSettings;
                if (mappedFieldDataImportSettings is not null)
                {
                    // Attachment fields come from the mappings flagged IsAttachment. The row value
                    // in each such field is the attachment's file name, and empty values are
                    // skipped.
                    var attachmentFields = mappedFieldDataImportSettings.Mappings.Where(n => n.IsAttachment).Select(n => n.FieldNameInFile);
                    foreach (var fieldNameInFile in attachmentFields)
                    {
                        var fileName = row[fieldNameInFile]?.ToString();
                        if (!String.IsNullOrEmpty(fileName))
                        {
                            var deleteUri = applicationUrl + "/attachment/" + fileName;
                            try
                            {
                                // Each delete is waited on through Result. A non-success status
                                // and any exception are both written to the log and the loop moves
                                // on, so one failing attachment does not stop the others or the
                                // final delete.
                                var response = httpClient.DeleteAsync(deleteUri);
                                if (!response.Result.IsSuccessStatusCode)
                                {
                                    logBuilder.AppendLine($"Error: {deleteUri}\n{response.Result.ReasonPhrase}");
                                }
                            }
                            catch (Exception ex)
                            {
                                logBuilder.AppendLine($"Error: {deleteUri}");
                                AppendExceptionLogText(logBuilder, ex);
                            }
                        }
                    }
                }

                try
                {
                    // The application is deleted last, after its attachments, whatever their
                    // outcome was.
                    var response = httpClient.DeleteAsync(applicationUrl);
                    if (!response.Result.IsSuccessStatusCode)
                    {
                        logBuilder.AppendLine($"Error: {applicationUrl}\n{response.Result.ReasonPhrase}");

                    }
                }
                catch (Exception ex)
                {
                    logBuilder.AppendLine($"Error: {applicationUrl}");
                    AppendExceptionLogText(logBuilder, ex);
                }
            }
        }

        private HttpClient GetHttpClient(IDataImportSettings settings)
        {
            // Each call builds a new client with a JSON Accept header and HTTP Basic credentials.
            // The credential value is the base64 of the ASCII bytes of UserName, a colon and
            // Password.
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
            var byteArray = Encoding.ASCII.GetBytes(settings.UserName + ":" + settings.Password);
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
            return httpClient;
        }

        [NotNull, ItemNotNull]
        private IList<FileWithSettings> GetFilesFromRest(IDataImportSettings settings, StringBuilder logBuilder)
        {
            IList<FileWithSettings> files = new List<FileWithSettings>();
            ts_FileTools.EnsureDirectoryExists(settings.GetDownloadTargetFolder());

            HttpClient client = null;
            try
            {
                // If building the client fails, the error is logged and an empty list is returned,
                // so nothing is imported.
                client = GetHttpClient(settings);
            }
            catch (Exception ex)
            {
                AppendExceptionLogText(logBuilder, ex);
                return files;
            }

            // Without Folders, a single request goes to SourceFileUrl. Otherwise one request is
            // made per semicolon-separated folder, all with the same client and into the same
            // files list.
            if (String.IsNullOrEmpty(settings.Folders))
            {
                Download(settings, logBuilder, client, settings.SourceFileUrl, files);
            }
            else
            {
                // The trailing slash is added on the settings object itself, so the change remains
                // after this call. For example, base A/api with Folders x;y requests A/api/x and
                // A/api/y. Empty entries, as in x;, are kept and request the base itself.
                if (!settings.SourceFileUrl.EndsWith("/"))
                {
                    settings.SourceFileUrl += "/";
                }
                var folderArray = settings.Folders.Split([";"], StringSplitOptions.None);
                foreach (var folder in folderArray)
                {
                    Download(settings, logBuilder, client, settings.SourceFileUrl + folder, files);
                }
            }
            return files;
        }

        private void Download(IDataImportSettings settings, StringBuilder logBuilder, HttpClient client, string sourceUrl, IList<FileWithSettings> files)
        {
            // QueryParameter is appended to each URL as given, with no separator added.
            var stringTask = client.GetStringAsync(sourceUrl + settings.QueryParameter);
            var msg = string.Empty;
            try
            {
                msg = stringTask.Result;
            }
            catch (Exception ex)
            {
                logBuilder.AppendLine(Resources.DataImporter_LogText_DownloadFailed);
                AppendExceptionLogText(logBuilder, ex);
                logBuilder.AppendLine(Resources.DataImporter_LogText_ImportWillBeCanceled);
            }

            // A random name plus .json and a timestamp gives each response its own file, so
            // several folders in one run do not write into the same file.
            var tmpFile = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            var target = ts_FileTools.AppendTimeStamp(Path.Combine(settings.GetDownloadTargetFolder(), tmpFile + ".json"));
            System.IO.File.AppendAllText(target, msg);

            MappedFieldDataImportSettings mappedFieldDataImportSettings = settings as MappedFieldDataImportSettings;
            if (mappedFieldDataImportSettings is not null)
            {
                // Attachments are fetched only when the settings map at least one attachment
                // field. The JSON just saved is parsed back into a table to find them.
                var attachmentMappings = mappedFieldDataImportSettings.Mappings.Where(n => n.IsAttachment).ToList();
                
                if (attachmentMappings.Count > 0)
                {
                    ts_FileTools.EnsureDirectoryExists(Path.Combine(settings.GetDownloadTargetFolder(), "attachments"));
                    var dataTableFileDataImporter = new DataTableFileDataImporter();
                    var fileFormatSettings = GetSettings(target);
                    var result = new FileImportResult();
                    var table = dataTableFileDataImporter.GetTable(target, fileFormatSettings, ref result, ref logBuilder);
                    // A table that could not be read yields no rows, so the response file is still
                    // added below, without attachments.
                    foreach (var row in table?.Rows.Cast<DataRow>() ?? Enumerable.Empty<DataRow>())
                    {
                        foreach (var mapping in attachmentMappings)
                        {
                            // Skip attachments if IsFieldOptional = true && field does not exist.
                            if (mapping.IsFieldOptional && !row.Table.Columns.Contains(mapping.FieldNameInFile)) continue;

                            var fileName = row[mapping.FieldNameInFile]?.ToString();
                            if (!String.IsNullOrEmpty(fileName))
                            {
                                try
                                {
                                    // The attachment is fetched from
                                    // sourceUrl/application/{id}/attachment/{fileName}. A row
                                    // without an id column throws inside the try, and the error is
                                    // only logged.
                                    var id = row["id"].ToString();
                                    string fileToDownload = $"{sourceUrl}/application/{id}/attachment/{fileName}";
                                    // The attachments folder is normalised to a full path without
                                    // a trailing separator, so the prefix test below compares
                                    // paths of the same form.
                                    var attachmentsFolder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(Path.Combine(settings.GetDownloadTargetFolder(), "attachments")));
                                    var fileToDownloadTo = Path.GetFullPath(Path.Combine(attachmentsFolder, fileName));
                                    // A file name that resolves outside the attachments folder,
                                    // for example one with .. segments or a rooted path, fails
                                    // this test and throws. The catch logs it, and the next
                                    // attachment continues.
                                    if (!fileToDownloadTo.StartsWith(attachmentsFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                                    {
                                        throw new InvalidOperationException($"The attachment file name '{fileName}' does not denote a file inside '{attachmentsFolder}'.");
                                    }
                                    Download(client, fileToDownload, fileToDownloadTo);
                                }
                                catch (Exception ex)
                                {
                                    AppendExceptionLogText(logBuilder, ex);
                                }
                            }
                        }
                    }
                }
            }
            // The response file is listed whether or not its attachments downloaded, with
            // sourceUrl recorded as its BaseUri.
            files.Add(new FileWithSettings { FileName = target, BaseUri = sourceUrl });
        }

        private void Download(HttpClient client, string uri, string targetFile)
        {
            var stream = client.GetStreamAsync(uri).GetAwaiter().GetResult();
            // FileMode.Create replaces any existing file with the same name.
            using (var fileStream = new FileStream(targetFile, FileMode.Create))
            {
                stream.CopyTo(fileStream);
            }
        }

        private static void AppendExceptionLogText(StringBuilder stringBuilder, Exception exception)
        {
            // Writes a framed block: a blank line, =====, the exception type name in upper case,
            // the message, -----, the stack trace and a closing =====.
            stringBuilder
                .AppendLine()
                .AppendLine("=====")
                .AppendLine(exception.GetType().Name.ToUpperInvariant())
                .AppendLine(exception.Message)
                .AppendLine("-----")
                .AppendLine(exception.StackTrace)
                .AppendLine("=====");

        }

        #endregion

        #region Common
        /// <summary>Gets the file encoding to use while reading the import files.</summary>
        /// <param name="importController">The import controller performing the data import.</param>
        /// <param name="settings">The settings of the data import.</param>
        /// <returns>The text encoding or null.</returns>
        public Encoding GetFileEncoding(IDataImportController importController, IDataImportSettings settings)
        {
            var encoding = settings.FileEncoding;
            var supportedEncodings = importController.GetSupportedFileEncodings();
            // Falls back to the controller's first supported encoding when the chosen one is not
            // in its list. A null list means the setting is used unchanged.
            if (supportedEncodings != null && !supportedEncodings.Contains(encoding))
            {
                encoding = supportedEncodings[0];
            }

            // Only Default and Utf8 map to an encoding; any other value throws.
            switch (encoding)
            {
                case FileEncoding.Default:
                    return Encoding.Default;
                case FileEncoding.Utf8:
                    return Encoding.UTF8;
                default:
                    throw UnexpectedEnumValueException.Build(encoding);
            }
        }

        /// <summary>Does the post action, which is described in the import settings.</summary>
        /// <param name="settings">The import settings.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="addTimeStampToFileName">if set to <c>true</c> the timestamp will be added to fileName.</param>
        /// <param name="logBuilder">The log-builder.</param>
        public static void DoPostAction(IDataImportSettings settings, string fileName, bool addTimeStampToFileName, StringBuilder logBuilder)
        {
            // Delete and move failures are logged but not thrown, so Import continues with the
            // next file.
            switch (settings.AfterImportAction)
            {
                case FileAction.DeleteFile:
                    logBuilder.AppendFormat(Resources.DataImporter_ImportLogPhrase_DeletingFile, fileName);
                    try
                    {
                        File.Delete(fileName);
                        logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_Ok);
                    }
                    catch (Exception ex)
                    {
                        logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_Failed);
                        logBuilder.AppendLine(ex.Message);
                    }
                    break;

                case FileAction.MoveFile:
                    // With MoveFile but an empty target folder, the file stays where it is and
                    // nothing is logged for it.
                    if (!String.IsNullOrEmpty(settings.MoveFileTargetFolder))
                    {
                        // move file
                        logBuilder.AppendFormat(Resources.DataImporter_ImportLogPhrase_MovingFile, fileName);
                        ts_FileTools.EnsureDirectoryExists(settings.MoveFileTargetFolder);
                        try
                        {
                            // The file keeps its own name in the target folder. When
                            // addTimeStampToFileName is true, AppendTimeStamp adds a timestamp
                            // after an underscore.
                            var targetPath = Path.Combine(settings.MoveFileTargetFolder, Path.GetFileName(fileName));
                            if (addTimeStampToFileName)
                            {
                                targetPath = ts_FileTools.AppendTimeStamp(targetPath, "_", "yyMMddhhmmss");
                            }
                            // File.Move throws when the target already exists or the source is
                            // missing, and the catch below logs that.
                            File.Move(fileName, targetPath);
                            logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_Ok);
                        }
                        catch (Exception ex)
                        {
                            logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_Failed);
                            AppendExceptionLogText(logBuilder, ex);
                        }
                    }

                    break;
                case FileAction.Nothing:
                    // noop
                    break;
                default:
                    // An unknown action throws, which ends the import loop in Import.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>Writes down the log to a file.</summary>
        /// <param name="folder">The current import.</param>
        private void WriteLogFile(string folder)
        {
            ts_FileTools.EnsureDirectoryExists(folder);
            try
            {
                // The file name comes from the current time to the second, so each run adds a new
                // log beside the earlier ones.
                var fileName = $"importlog_{DateTime.Now:yyMMddHHmmss}.txt";
                File.WriteAllText(Path.Combine(folder, fileName), Log, Encoding.UTF8);
            }
            catch
            {
                // ignore exceptions during logging (maybe the system state changed while importing => the system may break here)
            }
        }

        #endregion

        #region Utilities
        /// <summary>Initializes an import.</summary>
        /// <param name="importController">The controller which is responsible for the import.</param>
        /// <param name="settings">The settings.</param>
        private void InitializeImport(IDataImportController importController, IDataImportSettings settings)
        {
            // check if settings are valid
            var validationResult = settings.Validate();
            // Each validation error goes on its own line with a leading dash in the exception
            // message. Configure is not called when validation fails.
            if (!validationResult.IsValid)
            {
                var errorMessage = string.Empty.AddLine(validationResult.ValidationErrors.JoinToString(Environment.NewLine, s => " - " + s));
                throw new Exception(string.Format(Resources.DataImporter_VerificationOfSettingsFailed, errorMessage));
            }

            // Subclass hook, called only for valid settings and before any file is collected.
            Configure(importController, settings);
        }

        /// <summary>Configures the specified import controller.</summary>
        /// <param name="importController">The import controller.</param>
        /// <param name="settings">The settings.</param>
        protected virtual void Configure(IDataImportController importController, IDataImportSettings settings)
        {
        }

        #endregion

        #region Logging
        /// <summary>Logs the configuration to the log-builder.</summary>
        /// <param name="logBuilder">The log-builder to use.</param>
        /// <param name="settings">The settings.</param>
        protected virtual void LogConfiguration(StringBuilder logBuilder, IDataImportSettings settings)
        {
            logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_Configuration);
            logBuilder.AppendLine(string.Format(Resources.DataImporter_LogConfiguration_ImportSource, settings.ImportSource.ConvertToString()));
            // Only HTTP imports log the address and download folder. File-system and REST imports
            // both log SourceDirectory.
            if (settings.ImportSource == ImportSource.Http)
            {
                logBuilder.AppendLine(string.Format(Resources.DataImporter_LogConfiguration_Address, settings.SourceFileUrl));
                logBuilder.AppendLine(string.Format(Resources.DataImporter_LogConfiguration_DownloadFolder, settings.GetDownloadTargetFolder()));
            }
            else
            {
                logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_SourceDirectory + settings.SourceDirectory);
            }

            logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_FileEncoding + settings.FileEncoding.ConvertToString());
            // For MoveFile, the target folder is shown in parentheses after the action name.
            logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_PostAction + settings.AfterImportAction.ConvertToString() + (settings.AfterImportAction == FileAction.MoveFile ? " (" + settings.MoveFileTargetFolder + ")" : string.Empty));

            // Subclass lines follow the common configuration lines.
            LogCustomConfiguration(logBuilder, settings);
        }

        /// <summary>Logs the specific import configuration.</summary>
        /// <param name="logBuilder">The log-builder to use.</param>
        /// <param name="settings">The settings.</param>
        protected virtual void LogCustomConfiguration(StringBuilder logBuilder, IDataImportSettings settings)
        {
        }

        #endregion
    }
}
