using System;

namespace Jalbeno.Core.FileTransfer
{
    /// <summary>
    /// Represents a file transfer client.
    /// </summary>
    public interface IFileTransferClient : IDisposable
    {
        /// <summary>
        /// Determines the existence of a given file.
        /// </summary>
        /// <param name="filePath">The complete file path to test.</param>
        /// <returns>True if file exists, otherwise false.</returns>
        bool FileExists(string filePath);

        /// <summary>
        /// Determines the existence of a given directory.
        /// </summary>
        /// <param name="directoryPath">The complete directory path to test.</param>
        /// <returns>True if file exists, otherwise false.</returns>
        bool DirectoryExists(string directoryPath);

        /// <summary>
        /// Creates a remote directory. If the directory already exists, nothing will be done.
        /// </summary>
        /// <param name="directoryPath">The complete path of the remote directory to create.</param>
        void CreateDirectoryIfNotExists(string directoryPath);

        /// <summary>
        /// Deletes a remote file. If the file does not exist, nothing will be done.
        /// </summary>
        /// <param name="filePath">The complete path of the file to delete.</param>
        void DeleteFileIfExists(string filePath);

        /// <summary>
        /// Gets if the client is connected.
        /// </summary>
        /// <returns>True if the client is connected, otherwise false.</returns>
        bool IsConnected();

        /// <summary>
        /// Connects the client. If an error occurs while connecting, an exception will be thrown.
        /// </summary>
        void Connect();

        /// <summary>
        /// Disconnects the client.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Sets the working directory of the client.
        /// </summary>
        /// <param name="path">The working directory path.</param>
        void SetWorkingDirectory(string path);

        /// <summary>
        /// Counterpart of SetWorkingDirectory for resetting the working directory to the server
        /// root.
        /// </summary>
        void SetRootAsWorkingDirectory();

        /// <summary>
        /// Uploads a file to a location on the remote server.
        /// </summary>
        /// <param name="localFilePath">The source file path (local).</param>
        /// <param name="remoteFilePath">The upload target file path on the remote server.</param>
        void UploadFile(string localFilePath, string remoteFilePath);

        /// <summary>
        /// Downloads a file from a location of the remote server.
        /// </summary>
        /// <param name="localFilePath">The target path for the file (local).</param>
        /// <param name="remoteFilePath">The source path of the file on the remote server.</param>
        void DownloadFile(string localFilePath, string remoteFilePath);

        /// <summary>
        /// When false, the logging members may have no effect.
        /// </summary>
        bool SupportsLogging { get; }

        /// <summary>
        /// Receives each log message with its level. It may be null when nobody listens.
        /// </summary>
        Action<FileTransferTraceLevel, string> OnLogEvent { get; set; }
        
        IFileTransferTraceConfiguration LogConfiguration { get; }

        /// <summary>
        /// Settable at runtime, so logging can be switched on or off for a single transfer.
        /// </summary>
        bool LoggingEnabled { get; set; }
    }
}
