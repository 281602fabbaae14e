namespace Jalbeno.DataClasses.FileTransfer
{
    /// <summary>Where and how an export is uploaded (FTP, FTPS or SFTP), kept with the export job's settings.</summary>
    public class FileTransferSettings
    {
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
