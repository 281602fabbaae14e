using Jalbeno.DataClasses.FileTransfer;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    /// <summary>
    /// Values produced by GetFtpProxyType from the generic ProxyType.
    /// </summary>
    public enum FtpProxyType
    {
        None,
        Http11,
        UserAtHost
    }

    public enum FtpEncryptionMode
    {
        None,
        Implicit,
        Explicit,
        Auto
    }

    /// <summary>
    /// What an FTP client is made from: server and sign-in (password encrypted as stored), proxy, encryption and
    /// data connection type.
    /// </summary>
    public class FtpConnectionSettings
    {
        public string Server { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public FtpProxyType ProxyType { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        public FtpEncryptionMode EncryptionMode { get; set; }
        public FluentFTP.FtpDataConnectionType DataConnectionType { get; set; } = FluentFTP.FtpDataConnectionType.AutoPassive;
    }
}
