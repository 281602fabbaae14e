/*
 * Adapts an SSH.NET SftpClient to IFileTransferClient, normalizing every remote path with
 * FileTransferTools.GetRemotePath before use. Uploads first create any missing remote parent
 * directories one level at a time, then stream the local file with overwrite enabled. Logging is
 * not supported: SupportsLogging and LoggingEnabled report false, OnLogEvent always reads null,
 * and writes to either property are ignored.
 */
using Renci.SshNet;
using System;
using System.IO;

namespace Jalbeno.Core.FileTransfer.Ssh
{
    public class SftpFileTransferClient : IFileTransferClient
    {
        public IFileTransferTraceConfiguration LogConfiguration { get; } = new TransferTraceConfiguration();

        public SftpFileTransferClient(SftpClient sftpClient)
        {
            SftpClient = sftpClient;
        }

        protected SftpClient SftpClient { get; }

        public void Connect()
        {
            SftpClient.Connect();
        }

        public void Disconnect()
        {
            SftpClient.Disconnect();
        }

        public void Dispose()
        {
            // The null-conditional call lets a client built with a null SftpClient still be
            // disposed without throwing.
            SftpClient?.Dispose();
        }

        public bool FileExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);
            return FileExistsImpl(filePath);
        }

        private bool FileExistsImpl(string? filePath)
        {
            // Exists is true for any entry at the path, so this check and DirectoryExistsImpl give
            // the same answer for files and for directories.
            return SftpClient.Exists(filePath);
        }

        public void DeleteFileIfExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);

            if (FileExistsImpl(filePath))
            {
                SftpClient.DeleteFile(filePath);
            }
        }

        public void UploadFile(string localFilePath, string remoteFilePath)
        {
            remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);
            // For example, "/out/day/a.txt" yields "/out/day", and the levels of that directory
            // are created before the upload.
            var remoteDirectoryName = FileTransferTools.GetRemoteDirectoryName(remoteFilePath);

            CreateDirectoryIfNotExistsImpl(remoteDirectoryName);

            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing.
            using (var fileStream = new FileStream(localFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Passing true allows an existing remote file to be overwritten.
                SftpClient.UploadFile(fileStream, remoteFilePath, true);
            }
        }

        public bool DirectoryExists(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            return DirectoryExistsImpl(directoryPath);
        }

        private bool DirectoryExistsImpl(string directoryPath)
        {
            return SftpClient.Exists(directoryPath);
        }

        public void CreateDirectoryIfNotExists(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            CreateDirectoryIfNotExistsImpl(directoryPath);
        }

        private void CreateDirectoryIfNotExistsImpl(string? directoryPath)
        {
            // Fast path: when the full path already exists, no per-level checks are needed.
            if (DirectoryExistsImpl(directoryPath))
            {
                return;
            }

            var directories = directoryPath.Split('/');
            var directory = "/";

            // Each segment is appended to the accumulated path, so every parent is checked and
            // created before its children.
            foreach (var d in directories)
            {
                directory += d + "/";

                if (!DirectoryExistsImpl(directory))
                {
                    SftpClient.CreateDirectory(directory);
                }
            }
        }

        public void DownloadFile(string localFilePath, string remoteFilePath)
        {
            remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);

            // File.Create creates or truncates the local file before any data arrives.
            using (var fs = File.Create(localFilePath))
            {
                // As in the other members, the remote path is normalized before use.
                SftpClient.DownloadFile(remoteFilePath, fs);
            }
        }

        public bool SupportsLogging
        {
            get { return false; }
        }

        public Action<FileTransferTraceLevel, string> OnLogEvent
        {
            get { return null; }
            // Writes are ignored, because this client produces no log events.
            set {}
        }

        public bool LoggingEnabled
        {
            get { return false; }
            set {}
        }

        public bool IsConnected()
        {
            return SftpClient.IsConnected;
        }

        public void SetWorkingDirectory(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            SftpClient.ChangeDirectory(directoryPath);
        }

        public void SetRootAsWorkingDirectory()
        {
            SetWorkingDirectory(string.Empty);
        }
    }
}
