namespace Jalbeno.Core.Export
{
    /// <summary>The registered export providers, by id, and what is known about their settings.</summary>
    public interface IConfigurableExportManager<TExportProvider>
        where TExportProvider : IExportProvider
    {
        TExportProvider[] GetRegisteredProviders();

        TExportProvider GetProvider(string providerName);

        ExportInfo GetExportInfo(string providerName);
    }
}
