namespace Jalbeno.DataClasses.FileTransfer
{
    /// <summary>How an FTP data connection is opened (named as FluentFTP's FtpDataConnectionType; stored by name).</summary>
    public enum DataConnectionType
    {
        AutoPassive,
        AutoActive,
        PASV,
        PASVEX,
        EPSV,
        EPRT,
        PORT,
    }
}
