/*
 * Uses FluentFTP's automatic encryption mode. It overrides the base client creation, lets the
 * factory build the client, then sets EncryptionMode to Auto, so both CreateClient and
 * TestConnection use it. Its own id and display name keep it distinct from the plain provider.
 */
using FluentFTP;
using Jalbeno.Core.Services;
using Jalbeno.Core.Certificates;
using Jalbeno.Core.Extensions;
using Jalbeno.Core.FileTransfer.Properties;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    public class FtpWithAutoEncryptionFileTransferProvider : FtpFileTransferProvider
    {
        public static readonly string FileTransferProviderId = nameof(FtpWithAutoEncryptionFileTransferProvider);

        public FtpWithAutoEncryptionFileTransferProvider(
            IFtpClientFactory ftpClientFactory,
            ITrustedCertificateStorageService certificateStorageService,
            IInvalidCertificateCallback invalidCertificateCallback)
            : base(ftpClientFactory, certificateStorageService, invalidCertificateCallback)
        {
        }

        public override string Name => Resources.FtpWithAutoEncryptionFileTransferProvider_Name;

        public override string Id => FileTransferProviderId;

        protected override FtpClient CreateFtpClient(FtpConnectionSettings connectionSettings)
        {
            var ftpClient = base.CreateFtpClient(connectionSettings);
            ftpClient.Config.EncryptionMode = FluentFTP.FtpEncryptionMode.Auto;
            return ftpClient;
        }
    }
}
