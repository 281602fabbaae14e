namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Keeps the registered export providers and the export information for each of them, both
    /// looked up by provider name.
    /// </summary>
    public interface IExportManager<TExportProvider, TExportInfo>
        where TExportProvider : IExportProvider
        where TExportInfo : IExportInfo
    {
        void RegisterProvider(TExportProvider provider);

        void UnregisterProvider(TExportProvider provider);

        TExportProvider[] GetRegisteredProviders();

        /// <summary>
        /// The name is the lookup key, so providers registered under the same name collide.
        /// </summary>
        TExportProvider GetProvider(string providerName);

        /// <summary>
        /// Get the export information of the registered export provider with the specified name.
        /// </summary>
        /// <param name="providerName">The provider name to get the informations for.</param>
        /// <returns>The export provider information.</returns>
        TExportInfo GetExportInfo(string providerName);
    }
}
