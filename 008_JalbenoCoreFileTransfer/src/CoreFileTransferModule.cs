/*
 * Registers the file transfer services with the container: one shared FTP client factory and five
 * IFileTransferProvider implementations, each under its own name. Nothing runs after
 * initialization.
 */
using Jalbeno.Core.FileTransfer.Ftp;
using Jalbeno.Core.FileTransfer.Ssh;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Core.FileTransfer
{
    [Module(ModuleName = "Core.FileTransfer")]
    [UsedImplicitly]
    public class CoreFileTransferModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Registered as a singleton, so every FTP provider shares one factory instance.
            containerRegistry.RegisterSingleton<IFtpClientFactory, FtpClientFactory>();
            // Each provider is a named registration keyed by its static FileTransferProviderId.
            // This lets several implementations of the same interface coexist, and callers pick
            // one by id.
            containerRegistry.Register<IFileTransferProvider, FtpFileTransferProvider>(FtpFileTransferProvider.FileTransferProviderId);
            containerRegistry.Register<IFileTransferProvider, FtpWithExplicitEncryptionFileTransferProvider>(FtpWithExplicitEncryptionFileTransferProvider.FileTransferProviderId);
            containerRegistry.Register<IFileTransferProvider, FtpWithAutoEncryptionFileTransferProvider>(FtpWithAutoEncryptionFileTransferProvider.FileTransferProviderId);

            containerRegistry.Register<IFileTransferProvider, SftpFileTransferProvider>(SftpFileTransferProvider.FileTransferProviderId);

            containerRegistry.Register<IFileTransferProvider, WebRequestFileTransferProvider>(WebRequestFileTransferProvider.FileTransferProviderId);
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
