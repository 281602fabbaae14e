/*
 * Adapts a FluentFTP client to IFileTransferClient. Each public method that takes a remote path
 * first normalizes it with FileTransferTools.GetRemotePath and then calls the FluentFTP client.
 * The private Impl methods take paths that are already normalized, so the conditional operations
 * check and act on the same string. FluentFTP log entries reach OnLogEvent only while
 * LoggingEnabled is true, and LogConfiguration reads and writes the wrapped client's Config
 * directly.
 */
using FluentFTP;
using System;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    public class FtpFileTransferClient : IFileTransferClient
    {
        public bool LoggingEnabled { get; set; }

        public FtpFileTransferClient(FtpClient ftpClient)
        {
            FtpClient = ftpClient;
            // The handler is attached once here. Logging is later turned on or off through
            // LoggingEnabled, without reattaching the handler.
            ftpClient.LegacyLogger = FtpClientOnLogEvent;
            LogConfiguration = new FtpTraceConfiguration(ftpClient);
        }

        private void FtpClientOnLogEvent(FtpTraceLevel level, string entry)
        {
            if (LoggingEnabled)
            {
                // The cast keeps the numeric value, so it relies on FileTransferTraceLevel having
                // the same values as FtpTraceLevel.
                OnLogEvent((FileTransferTraceLevel)level, entry);
            }
        }

        protected FtpClient FtpClient { get; }

        public void Connect()
        {
            FtpClient.Connect();
        }

        public void Disconnect()
        {
            FtpClient.Disconnect();
        }

        public void Dispose()
        {
            // Skips a client that is already disposed, so Dispose can be called more than once.
            if (FtpClient != null && !FtpClient.IsDisposed)
            {
                FtpClient.Dispose();
            }
        }

        public bool FileExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);
            return FileExistsImpl(filePath);
        }

        private bool FileExistsImpl(string filePath)
        {
            return FtpClient.FileExists(filePath);
        }

        public void DeleteFileIfExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);

            // The file is deleted only after a positive existence check, so a missing file is not
            // treated as an error.
            if (FileExistsImpl(filePath))
            {
                FtpClient.DeleteFile(filePath);
            }
        }

        public void UploadFile(string localFilePath, string remoteFilePath)
        {
            remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);

            // Overwrites any existing remote file and asks FluentFTP to create missing remote
            // directories, so no separate CreateDirectoryIfNotExists call is needed before
            // uploading.
            FtpClient.UploadFile(localFilePath, remoteFilePath, FtpRemoteExists.Overwrite, createRemoteDir: true);
        }

        public bool DirectoryExists(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            return DirectoryExistsImpl(directoryPath);
        }

        private bool DirectoryExistsImpl(string? directoryPath)
        {
            return FtpClient.DirectoryExists(directoryPath);
        }

        public void CreateDirectoryIfNotExists(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);

            if (!DirectoryExistsImpl(directoryPath))
            {
                FtpClient.CreateDirectory(directoryPath);
            }
        }

        public void DownloadFile(string localFilePath, string remoteFilePath)
        {
            remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);

            FtpClient.DownloadFile(localFilePath, remoteFilePath);
        }

        public bool SupportsLogging
        {
            get { return true; }
        }

        public Action<FileTransferTraceLevel, string> OnLogEvent { get; set; }

        public IFileTransferTraceConfiguration LogConfiguration { get; }

        public bool IsConnected()
        {
            return FtpClient.IsConnected;
        }

        public void SetWorkingDirectory(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            FtpClient.SetWorkingDirectory(directoryPath);
        }

        public void SetRootAsWorkingDirectory()
        {
            // An empty string passes through GetRemotePath unchanged, so FluentFTP receives an
            // empty path.
            SetWorkingDirectory(string.Empty);
        }

        /// <summary>
        /// Exposes FluentFTP log settings through the shared trace interface. Every property except
        /// LogFunctions writes straight to the client's Config, so changes take effect on the live
        /// client.
        /// </summary>
        private class FtpTraceConfiguration : IFileTransferTraceConfiguration
        {
            private readonly FtpClient m_ftpClient;

            public FtpTraceConfiguration(FtpClient ftpClient)
            {
                m_ftpClient = ftpClient;
                // These defaults keep the host, user name and password out of the log while still
                // recording durations.
                LogIP = false;
                LogUserName = false;
                LogPassword = false;
                LogDurations = true;
            }

            /// <summary>FluentFTP always logs the functions called; the flag is kept for the interface.</summary>
            public bool LogFunctions { get; set; } = true;

            public bool LogIP
            {
                get { return m_ftpClient.Config.LogHost; }
                set { m_ftpClient.Config.LogHost = value; }
            }

            public bool LogUserName
            {
                get { return m_ftpClient.Config.LogUserName; }
                set { m_ftpClient.Config.LogUserName = value; }
            }

            public bool LogPassword
            {
                get { return m_ftpClient.Config.LogPassword; }
                set { m_ftpClient.Config.LogPassword = value; }
            }

            public bool LogDurations
            {
                get { return m_ftpClient.Config.LogDurations; }
                set { m_ftpClient.Config.LogDurations = value; }
            }
        }
    }
}
