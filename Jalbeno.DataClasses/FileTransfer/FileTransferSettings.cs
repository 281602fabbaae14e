namespace Jalbeno.DataClasses.FileTransfer
{
    /// <summary>Where and how an export is uploaded (FTP, FTPS or SFTP), kept with the export job's settings.</summary>
    public class FileTransferSettings
    {
        /// <summary>Whether the export's files are uploaded after the run.</summary>
        public bool UploadFile { get; set; }
        /// <summary>Key of the IFileTransferProvider that uploads (null: none).</summary>
        public string FileTransferProviderId { get; set; }
        /// <summary>Whether an upload can be tried: a provider and a server are set.</summary>
        public bool Validate() => !string.IsNullOrWhiteSpace(FileTransferProviderId) && !string.IsNullOrWhiteSpace(Server);
        public string Protocol { get; set; }
        public string Server { get; set; }
        public string Directory { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool ExtendedSettings { get; set; }
        /// <summary>FTP data connection mode (stored by name).</summary>
        public DataConnectionType DataConnectionType { get; set; }
        public ProxyType ProxyType { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
    }
}
