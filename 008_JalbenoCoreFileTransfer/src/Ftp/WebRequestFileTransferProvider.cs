/*
 * Offers the FtpWebRequest-based client as a file transfer provider and tests a server with it.
 * CreateClient only wraps the settings in FtpWebRequestClient. TestConnection runs a round trip
 * through that client's interface using a generated local file, and on success returns the log
 * with an empty debug text.
 */
using System;
using Jalbeno.Core.ExceptionReporting;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.FileTransfer;
using System.IO;
using System.Text;
using Jalbeno.Core.Extensions;
using Jalbeno.Framework;
using Jalbeno.Core.FileTransfer.Properties;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    public class WebRequestFileTransferProvider : IFileTransferProvider
    {
        public static readonly string FileTransferProviderId = nameof(WebRequestFileTransferProvider);

        public string Name => Resources.WebRequestFileTransferProvider_Name;

        public string Id => FileTransferProviderId;

        public IFileTransferClient CreateClient(FileTransferSettings settings)
        {
            return new FtpWebRequestClient(settings);
        }

        /// <summary>
        /// Holds one element with ProxyType's default value, zero.
        /// </summary>
        public ProxyType[] SupportedProxyTypes => new ProxyType[1];

        public bool SupportsExtendedSettings => false;

        /// <summary>
        /// The steps use the exists-aware variants: the folder is created only when missing and the
        /// file is deleted only when listed. If any step throws, the result is Failed with the
        /// exception details as log. Failures outside the steps, such as creating the client with
        /// bad settings, give Failed with a null log.
        /// </summary>
        public OperationResult<(string log, string debugInfo)> TestConnection(FileTransferSettings fileTransferSettings, bool collectDebugInfo)
        {
            try
            {
                var sbFtpLog = new StringBuilder();
                var testFileName = CreateTestFile();

                using var ftpClient = CreateClient(fileTransferSettings);

                var remoteFileName = @"TestFile.txt";
                var workingDirectory = "FTP_Test_Folder";
                var fullRemotePath = Path.Combine(workingDirectory, remoteFileName);
                var tempFileName = Path.GetTempFileName();

                try
                {
                    ftpClient.Connect();

                    ftpClient.CreateDirectoryIfNotExists(workingDirectory);
                    ftpClient.UploadFile(testFileName, fullRemotePath);
                    ftpClient.DownloadFile(tempFileName, fullRemotePath);
                    ftpClient.DeleteFileIfExists(fullRemotePath);
                    ftpClient.DirectoryExists(workingDirectory);
                    ftpClient.Disconnect();
                }
                catch (Exception ex)
                {
                    sbFtpLog.AppendLine(ExceptionInfoBuilder.BuildInfo(ex).FullText);

                    var log = sbFtpLog.ToString();

                    return OperationResult.Failed<(string log, string debugInfo)>(log, ex);
                }

                File.Delete(testFileName);
                File.Delete(tempFileName);

                return OperationResult.Succeeded((sbFtpLog.ToString(), ""));
            }
            catch (Exception e)
            {
                return OperationResult.Failed<(string log, string debugInfo)>(null, e);
            }
        }

        /// <summary>
        /// Writes the same 100002-line test file as the FluentFTP provider: a UTC start line, lines
        /// "1 / 99999" through "100000 / 0", and "end".
        /// </summary>
        private string CreateTestFile()
        {
            var logFile = Path.GetTempFileName();

            const int count = 100000;

            var lines = new string[count + 2];
            lines[0] = "start " + DateTime.Now.ToUniversalTime(); // test the time zone issue of the ftp client

            for (int i = 1; i <= count; i++)
            {
                lines[i] = $"{i} / {count - i}";
            }

            lines[count + 1] = "end";
            File.WriteAllLines(logFile, lines);

            return logFile;
        }
    }
}
