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
}
