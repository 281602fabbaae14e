using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    internal class FtpWebRequestClient : IFileTransferClient
    {
        /// <summary>
        /// Chunk size in bytes for copying a local file into the upload stream.
        /// </summary>
        const int BufferLength = 2048;

        /// <summary>
        /// Holds the request built by the latest delete, upload or download; only that operation
        /// uses it.
        /// </summary>
        private FtpWebRequest m_ftpClient;
        private readonly NetworkCredential m_credentials;
        /// <summary>
        /// Set by UploadFile to the request stream, which its using block disposes.
        /// </summary>
        private Stream m_dataStream;

        private string m_server;
        private string m_path;

        public event ProgressChangedEventHandler ProgressChanged;

        public FtpWebRequestClient(FileTransferSettings settings)
        {
            // The credential object is created once and shared by every request this client
            // builds.
            m_credentials = new NetworkCredential(settings.UserName, ts_Crypto.Decrypt(settings.Password));

            SetServer(settings);
            SetWorkingDirectory(settings.Directory);
        }

        private void SetPassword(FileTransferSettings settings)
        {
            m_credentials.Password = ts_Crypto.Decrypt(settings.Password);
        }

        public void Dispose()
        {
            m_ftpClient = null;
            m_dataStream?.Dispose();
        }

        /// <summary>
        /// Lists the working directory and looks for an exact match of the given name among the
        /// returned entries.
        /// </summary>
        public bool FileExists(string filePath)
        {
            var files = ListDirectory(string.Empty);
            var exists = files.Contains(filePath);
            return exists;
        }

        /// <summary>
        /// Uses the same listing check as FileExists, so files and folders are not told apart.
        /// </summary>
        public bool DirectoryExists(string directoryPath)
        {
            var files = ListDirectory(string.Empty);
            var exists = files.Contains(directoryPath);
            return exists;
        }

        public void CreateDirectoryIfNotExists(string directoryPath)
        {
            if (DirectoryExists(directoryPath))
                return;
            MakeDirectory(directoryPath);
        }

        /// <summary>
        /// Sends DELE only when the listing shows the name, so a missing file is skipped without a
        /// server error.
        /// </summary>
        public void DeleteFileIfExists(string filePath)
        {
            if (FileExists(filePath))
            {
                var fullRemotePath = Server + m_path + filePath;
                m_ftpClient = (FtpWebRequest) WebRequest.Create(new Uri(fullRemotePath));
                m_ftpClient.Proxy = null;
                // ReadWriteTimeout is in milliseconds, so a read or write may stall for 36 seconds
                // before failing.
                m_ftpClient.ReadWriteTimeout = 36000;
                m_ftpClient.Credentials = m_credentials;
                m_ftpClient.UseBinary = Binary;
                // KeepAlive false closes the control connection after this request, consistent
                // with the empty Connect and Disconnect.
                m_ftpClient.KeepAlive = false;
                m_ftpClient.Method = "DELE";

                // The response is fetched only so that the server's reply, or its error as a
                // WebException, arrives here; its content is not used.
                using var response = (FtpWebResponse)m_ftpClient.GetResponse();
            }
        }

        /// <summary>
        /// Always true, because no connection is held between requests.
        /// </summary>
        public bool IsConnected()
        {
            return true;
        }

        public void Connect()
        {
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Adds a leading and a trailing slash where missing: null or blank becomes "/" and
        /// "in/out" becomes "/in/out/", so the result can be joined directly between server and
        /// name.
        /// </summary>
        public void SetWorkingDirectory(string path)
        {
            string preparedPath = path?.Trim() ?? string.Empty;

            if (!preparedPath.StartsWith("/"))
            {
                preparedPath = "/" + preparedPath;
            }

            if (!preparedPath.EndsWith("/"))
            {
                preparedPath = preparedPath + "/";
            }

            m_path = preparedPath;
        }

        public void SetRootAsWorkingDirectory()
        {
            SetWorkingDirectory(string.Empty);
        }

        /// <summary>
        /// An empty remote path returns silently. Otherwise the file is streamed in 2048-byte
        /// chunks, with ContentLength set from its size, so a missing local file throws when its
        /// length is read.
        /// </summary>
        public void UploadFile(string localFilePath, string remoteFilePath)
        {
            var fl = new FileInfo(localFilePath);
            var buffer = new byte[BufferLength];

            if (string.IsNullOrEmpty(remoteFilePath))
                return;

            var fullRemotePath = Server + m_path + remoteFilePath;

            m_ftpClient = (FtpWebRequest)WebRequest.Create(new Uri(fullRemotePath));
            m_ftpClient.Proxy = null;
            m_ftpClient.ReadWriteTimeout = 36000;
            m_ftpClient.Credentials = m_credentials;
            m_ftpClient.UseBinary = Binary;
            m_ftpClient.KeepAlive = false;
            m_ftpClient.ContentLength = fl.Length;
            m_ftpClient.Method = "STOR";

            using (m_dataStream = m_ftpClient.GetRequestStream())
            {
                using (FileStream fr = fl.OpenRead())
                {
                    var readBytes = fr.Read(buffer, 0, BufferLength);
                    while (readBytes != 0)
                    {
                        m_dataStream.Write(buffer, 0, readBytes);
                        readBytes = fr.Read(buffer, 0, BufferLength);
                    }
                }
            }
        }

        /// <summary>
        /// Creates one folder level under the working directory via MKD; a server error, such as a
        /// folder that already exists, surfaces as a WebException from GetResponse.
        /// </summary>
        public void MakeDirectory(string folder)
        {
            var request = (FtpWebRequest)WebRequest.Create(Server + m_path  + folder);
            request.Method = WebRequestMethods.Ftp.MakeDirectory;
            request.UseBinary = Binary;
            request.Credentials = m_credentials;

            using var response = (FtpWebResponse)request.GetResponse();
        }

        public bool Binary => true;

        /// <summary>
        /// Uses NLST and returns one entry per line after turning CRLF into LF; an empty listing
        /// yields an array with one empty string, not an empty array.
        /// </summary>
        public string[] ListDirectory(string folder)
        {
            var request = (FtpWebRequest)WebRequest.Create(Server + m_path + folder);
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            request.UseBinary = Binary;
            request.Credentials = m_credentials;
            request.Proxy = null;

            using var response = (FtpWebResponse)request.GetResponse();
            using var responseStream = response.GetResponseStream();
            using var reader = new StreamReader(responseStream);
            var result = reader.ReadToEnd().Trim().Replace("\r\n", "\n").Split('\n');

            return result;
        }

        private string Server
        {
            get => m_server;
            set
            {
                if (!value.StartsWith("ftp://"))
                {
                    m_server = "ftp://" + value.Trim();
                }
                else
                {
                    m_server = value.Trim();
                }
            }
        }

        private string User
        {
            get => m_credentials.UserName;
            set => m_credentials.UserName = value.Trim();
        }

        private string Password
        {
            get => m_credentials.Password;
            set => m_credentials.Password = value.Trim();
        }

        private void SetServer(FileTransferSettings ftpUploadSettings)
        {
            Server = ftpUploadSettings.Server;
        }

        private void SetUser(FileTransferSettings ftpUploadSettings)
        {
            User = ftpUploadSettings.UserName;
        }

        /// <summary>
        /// File.Create creates or overwrites the local file, so an existing file is replaced by the
        /// downloaded content. An empty remote path returns without touching it.
        /// </summary>
        public void DownloadFile(string localFilePath, string remoteFilePath)
        {
            var fl = new FileInfo(localFilePath);
            var buffer = new byte[BufferLength];

            if (string.IsNullOrEmpty(remoteFilePath))
                return;

            var fullRemotePath = Server + m_path + remoteFilePath;

            m_ftpClient = (FtpWebRequest)WebRequest.Create(new Uri(fullRemotePath));
            m_ftpClient.Proxy = null;
            m_ftpClient.ReadWriteTimeout = 36000;
            m_ftpClient.Credentials = m_credentials;
            m_ftpClient.UseBinary = Binary;
            m_ftpClient.KeepAlive = false;
            m_ftpClient.Method = "RETR";

            using var response = (FtpWebResponse) m_ftpClient.GetResponse();
            using var responseStream = response.GetResponseStream();
            using Stream outStream = System.IO.File.Create(localFilePath);

            responseStream.CopyTo(outStream);

            response.Close();
        }

        #region logging

        /// <summary>
        /// Reports no logging support; this client never calls the other logging members.
        /// </summary>
        public bool SupportsLogging => false;
        public Action<FileTransferTraceLevel, string> OnLogEvent { get; set; }
        public IFileTransferTraceConfiguration LogConfiguration { get; }
        public bool LoggingEnabled { get; set; }

        #endregion
    }
}
