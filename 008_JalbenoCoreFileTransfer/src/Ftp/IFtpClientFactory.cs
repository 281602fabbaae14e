/*
 * Builds the FluentFTP client that the FTP providers then configure.
 */
using FluentFTP;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    public interface IFtpClientFactory
    {
        FtpClient CreateClient(FtpConnectionSettings connectionSettings);
    }
}
