/*
 * Builds FluentFTP clients from generic file transfer settings and checks a server with a full
 * round trip. GetFtpConnectionSettings maps the settings into FtpConnectionSettings, and the
 * virtual CreateFtpClient hands them to the injected factory. CreateClient and TestConnection both
 * attach the same certificate handler and, only for extended settings, the chosen data connection
 * type. The certificate handler asks the trusted certificate store first and then the injected
 * callback. Subclasses change the encryption by overriding CreateFtpClient, so both paths that
 * build a client pick up the override.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Jalbeno.Core.Certificates;
using Jalbeno.Core.ExceptionReporting;
using Jalbeno.Core.Extensions;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.FileTransfer;
using FluentFTP;
using FluentFTP.Client.BaseClient;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FileTransfer.Properties;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    public class FtpFileTransferProvider : IFileTransferProvider
    {
        /// <summary>
        /// The id is the class name; subclasses declare their own field of the same name and
        /// override Id, so each provider reports a distinct id.
        /// </summary>
        public static readonly string FileTransferProviderId = nameof(FtpFileTransferProvider);

        /// <summary>
        /// Used only through CreateFtpClient, which subclasses reach via base.CreateFtpClient.
        /// </summary>
        private readonly IFtpClientFactory m_ftpClientFactory;
        /// <summary>
        /// Holds stored trust decisions per certificate and is queried only when TLS validation
        /// reports policy errors.
        /// </summary>
        private readonly ITrustedCertificateStorageService m_certificateStorageService;
        /// <summary>
        /// Asked only when a certificate has policy errors and the store has no decision for it;
        /// its boolean answer decides between accepting and throwing.
        /// </summary>
        private readonly IInvalidCertificateCallback m_invalidCertificateCallback;

        public FtpFileTransferProvider(
            IFtpClientFactory ftpClientFactory,
            ITrustedCertificateStorageService certificateStorageService,
            IInvalidCertificateCallback invalidCertificateCallback)
        {
            m_ftpClientFactory = ftpClientFactory;
            m_certificateStorageService = certificateStorageService;
            m_invalidCertificateCallback = invalidCertificateCallback;
        }

        public virtual string Name => Resources.FtpFileTransferProvider_Name;

        public virtual string Id => FileTransferProviderId;

        /// <summary>
        /// Settings are mapped first, so an unknown proxy or data connection enum value throws
        /// before any client is built. The returned wrapper holds the configured FluentFTP client,
        /// and no connection is opened here.
        /// </summary>
        public virtual IFileTransferClient CreateClient(FileTransferSettings settings)
        {
            var ftpConnectionSettings = GetFtpConnectionSettings(settings);
            var ftpClient = CreateFtpClient(ftpConnectionSettings);
            ftpClient.ValidateCertificate += FtpClientOnValidateCertificate;

            // Without extended settings the client keeps whatever data connection type the factory
            // gave it; the AutoPassive default on FtpConnectionSettings is not applied here.
            if (settings.ExtendedSettings)
            {
                ftpClient.Config.DataConnectionType = ftpConnectionSettings.DataConnectionType;
            }

            return new FtpFileTransferClient(ftpClient);
        }

        /// <summary>
        /// Decides in three steps. A certificate with no policy errors is accepted at once.
        /// Otherwise a stored decision from the certificate store wins, whether true or false. Only
        /// when there is no stored decision is the callback asked, and a refusal from it throws the
        /// InvalidCertificateException out of the handler instead of leaving Accept unset.
        /// </summary>
        private void FtpClientOnValidateCertificate(
            BaseFtpClient control,
            FtpSslValidationEventArgs e)
        {
            var hex = e.Certificate.GetRawCertDataString();
            // Zero is SslPolicyErrors.None, meaning system chain validation found nothing wrong.
            if (e.PolicyErrors == 0)
            {
                e.Accept = true;
                return;
            }

            // The store and the exception work with X509Certificate2, so the event's certificate
            // is wrapped in a new one.
            var certificate = new X509Certificate2(e.Certificate);
            var trustedCertificateStatus = m_certificateStorageService.IsTrustedCertificate(certificate);
            // A null status means the store has no decision for this certificate; a stored false
            // rejects it without asking the callback.
            if (trustedCertificateStatus != null)
            {
                e.Accept = trustedCertificateStatus.Value;
                return;
            }

            // The exception carries the policy errors, certificate and chain, both for the
            // callback to show and for the throw below.
            var invalidCertificateException = new InvalidCertificateException(e.PolicyErrors, certificate, e.Chain);
            var trusted = m_invalidCertificateCallback.Invoke(invalidCertificateException);
            if (trusted)
            {
                e.Accept = true;
            }
            else
            {
                throw invalidCertificateException;
            }
        }

        /// <summary>
        /// Copies server, sign-in and proxy values unchanged, with the password as stored, and
        /// translates the two enums; an unmapped enum value throws UnexpectedEnumValueException.
        /// </summary>
        private FtpConnectionSettings GetFtpConnectionSettings(FileTransferSettings settings)
        {
            // HTTP1_1 maps to Http11 and SiteHost to UserAtHost; any other ProxyType value throws.
            FtpProxyType GetFtpProxyType()
            {
                switch (settings.ProxyType)
                {
                    case ProxyType.None: return FtpProxyType.None;
                    case ProxyType.HTTP1_1: return FtpProxyType.Http11; 
                    case ProxyType.SiteHost: return FtpProxyType.UserAtHost; 
                    default: throw UnexpectedEnumValueException.Build(settings.ProxyType);
                }
            }

            FtpDataConnectionType GetDataConnectionType() // See: https://learn.microsoft.com/de-de/dotnet/framework/network-programming/ftp-client-identifies-which-ftp-method-to-use-to-determine-a-data-connection-port
            {
                // Maps one to one by name onto FluentFTP's FtpDataConnectionType; values outside
                // the seven handled ones throw.
                switch (settings.DataConnectionType)
                {
                    case DataConnectionType.PASV: return FtpDataConnectionType.PASV; 
                    case DataConnectionType.PASVEX: return FtpDataConnectionType.PASVEX;
                    case DataConnectionType.EPRT: return FtpDataConnectionType.EPRT;
                    case DataConnectionType.EPSV: return FtpDataConnectionType.EPSV;
                    case DataConnectionType.AutoPassive: return FtpDataConnectionType.AutoPassive;
                    case DataConnectionType.AutoActive: return FtpDataConnectionType.AutoActive; 
                    case DataConnectionType.PORT: return FtpDataConnectionType.PORT; 
                    default: throw UnexpectedEnumValueException.Build(settings.DataConnectionType);
                }
            }

            FtpConnectionSettings ftpConnectionSettings = new FtpConnectionSettings
            {
                User = settings.UserName,
                ProxyType = GetFtpProxyType(),
                Password = settings.Password,
                ProxyServer = settings.ProxyServer,
                Server = settings.Server,
                ProxyPassword = settings.ProxyPassword,
                ProxyUser = settings.ProxyUser,
                EncryptionMode = FtpEncryptionMode.None // This is the default. Sub classes of this class can specify other encryption methods.
            };

            // Only extended settings override the AutoPassive default, so
            // settings.DataConnectionType is not read otherwise and an invalid value there cannot
            // throw.
            if (settings.ExtendedSettings)
            {
                ftpConnectionSettings.DataConnectionType = GetDataConnectionType();
            }

            return ftpConnectionSettings;
        }

        /// <summary>
        /// Extension point for the encryption variants, which call this base version and then
        /// adjust the client's configuration.
        /// </summary>
        protected virtual FtpClient CreateFtpClient(
            FtpConnectionSettings connectionSettings)
        {
            return m_ftpClientFactory.CreateClient(connectionSettings);
        }

        /// <summary>
        /// Exactly the three proxy types GetFtpProxyType can map; a new array is returned on each
        /// read.
        /// </summary>
        public virtual ProxyType[] SupportedProxyTypes => new[]
        {
            ProxyType.None, ProxyType.HTTP1_1, ProxyType.SiteHost
        };

        public bool SupportsExtendedSettings => true;

        /// <summary>
        /// Runs a round trip against the server. It writes a local test file, creates
        /// FTP_Test_Folder, uploads the file, downloads it into a second temp file, deletes the
        /// remote file and folder, disconnects, and compares both local files by size and SHA256.
        /// If an FTP step throws, the result is Failed with the collected FluentFTP log plus the
        /// exception text. Failures outside those steps, such as a settings mapping error or a temp
        /// file error, reach the outer catch and give Failed with a null log.
        /// </summary>
        public OperationResult<(string log, string debugInfo)> TestConnection(FileTransferSettings settings, bool collectDebugInfo)
        {
            try
            {
                var sbFtpLog = new StringBuilder();
                List<FtpProfile> profiles = null;
                var testFileName = CreateTestFile();

                var ftpConnectionSettings = GetFtpConnectionSettings(settings);

                using (var ftpClient = CreateFtpClient(ftpConnectionSettings))
                {
                    ftpClient.ValidateCertificate += FtpClientOnValidateCertificate;
                    // Every FluentFTP log message goes into the log text whatever its trace level,
                    // so a failure result shows the whole exchange.
                    ftpClient.LegacyLogger += (FtpTraceLevel level, string s) =>
                        {
                            sbFtpLog.AppendLine($"{s}");
                        };

                    if (settings.ExtendedSettings)
                    {
                        ftpClient.Config.DataConnectionType = ftpConnectionSettings.DataConnectionType;
                    }

                    // Auto-detection runs only when debug info is requested and happens before the
                    // test's own Connect; otherwise profiles stays null and GetProfilesInfo
                    // returns null.
                    if (collectDebugInfo)
                    {
                        profiles = ftpClient.AutoDetect(false, true);
                    }

                    var remoteFileName = @"TestFile.txt";
                    var workingDirectory = "FTP_Test_Folder";
                    var fullRemotePath = Path.Combine(workingDirectory, remoteFileName);
                    var tempFileName = Path.GetTempFileName();

                    try
                    {
                        ftpClient.Connect();

                        ftpClient.CreateDirectory(workingDirectory);
                        ftpClient.UploadFile(testFileName, fullRemotePath);
                        ftpClient.DownloadFile(tempFileName, fullRemotePath);
                        ftpClient.DeleteFile(fullRemotePath);
                        ftpClient.DeleteDirectory(workingDirectory);
                        ftpClient.Disconnect();
                    }
                    catch (Exception ex)
                    {
                        sbFtpLog.AppendLine(ExceptionInfoBuilder.BuildInfo(ex).FullText);

                        var log = sbFtpLog.ToString();
                        var debugInfo = GetProfilesInfo(profiles);

                        return OperationResult.Failed<(string log, string debugInfo)>(log, ex);
                    }

                    // A mismatch is only written to the log; the result below still counts as
                    // succeeded.
                    if (!CompareFileHashes(testFileName, tempFileName))
                    {
                        sbFtpLog.AppendLine("The files differ after the up and download!!!");
                    }

                    File.Delete(testFileName);
                    File.Delete(tempFileName);
                }

                return OperationResult.Succeeded((sbFtpLog.ToString(), GetProfilesInfo(profiles)));
            }
            catch (Exception ex)
            {
                return OperationResult.Failed<(string log, string debugInfo)>(null, ex);
            }
        }

        /// <summary>
        /// Compares file lengths only, as a cheap check before hashing.
        /// </summary>
        private static bool CompareFileSizes(string fileName1, string fileName2)
        {
            bool returnValue = true;
            //size of file1 is different from the size of file2: 
            FileInfo file1Info = new FileInfo(fileName1);
            FileInfo file2Info = new FileInfo(fileName2);
            
            if (file1Info.Length != file2Info.Length)
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Files of different length count as different without hashing; equal lengths are
        /// confirmed by comparing SHA256 digests. Both files are opened with FileMode.Open, so a
        /// missing file throws FileNotFoundException.
        /// </summary>
        private static bool CompareFileHashes(string fileName1, string fileName2)
        {
            //check if the filesize is different: 
            if (CompareFileSizes(fileName1, fileName2))
            {
                using HashAlgorithm hashAlgo = SHA256.Create();
                byte[] file1HashData;
                byte[] file2HashData;

                using (FileStream file1Stream = new FileStream(fileName1, FileMode.Open))
                using (FileStream file2Stream = new FileStream(fileName2, FileMode.Open))
                {
                    file1HashData = hashAlgo.ComputeHash(file1Stream);
                    file2HashData = hashAlgo.ComputeHash(file2Stream);
                }

                // BitConverter.ToString turns each digest into dash-separated hex, so string
                // equality compares the digests byte by byte.
                return BitConverter.ToString(file1HashData) == BitConverter.ToString(file2HashData);
            }

            return false;
        }

        private string CreateTestFile()
        {
            string tempFileName = Path.GetTempFileName();

            const int count = 100000;

            var lines = new string[count + 2];
            lines[0] = "start " + DateTime.Now.ToUniversalTime(); // test the time zone issue of FtpClient

            for (int i = 1; i <= count; i++)
            {
                lines[i] = $"{i} / {count - i}";
            }

            lines[count + 1] = "end";
            File.WriteAllLines(tempFileName, lines);

            return tempFileName;
        }

        /// <summary>
        /// Formats each detected profile as a numbered block with encryption, protocols, data
        /// connection and encoding. Timeout, poll interval and retry attempts are added only when
        /// non-zero. An empty list gives an empty string and a null list gives null.
        /// </summary>
        [CanBeNull]
        private static string GetProfilesInfo(
            [CanBeNull] List<FtpProfile> profiles)
        {
            if (profiles == null)
            {
                return null;
            }

            var sb = new StringBuilder();
            for (var i = 0; i < profiles.Count; i++)
            {
                var ftpProfile = profiles[i];
                sb.AppendLine("Profile #" + (i + 1));
                sb.AppendLine("-----");
                sb.AppendLine("\tEncryption = FtpEncryptionMode." + ftpProfile.Encryption);
                sb.AppendLine("\tProtocols = SslProtocols." + ftpProfile.Protocols);
                sb.AppendLine("\tDataConnection = FtpDataConnectionType." + ftpProfile.DataConnection);
                // The encoding's type name is cut at the first '+', so a nested type name such as
                // "A+B" shows as "A".
                var encodingText = ftpProfile.Encoding.ToString();
                if (encodingText.Contains("+"))
                {
                    sb.AppendLine("\tEncoding = " + encodingText.Substring(0, encodingText.IndexOf('+')));
                }
                else
                {
                    sb.AppendLine("\tEncoding = " + encodingText);
                }

                if (ftpProfile.Timeout != 0)
                {
                    sb.AppendLine("\tTimeout = " + ftpProfile.Timeout);
                }

                if (ftpProfile.SocketPollInterval != 0)
                {
                    sb.AppendLine("\tSocketPollInterval = " + ftpProfile.SocketPollInterval);
                }

                if (ftpProfile.RetryAttempts != 0)
                {
                    sb.AppendLine("\tRetryAttempts = " + ftpProfile.RetryAttempts);
                }

                sb.AppendLine();
            }

            return sb.ToString();
        }
    }
}
