namespace Jalbeno.Core.Import
{
    /// <summary>The registered import providers, by id, and what is known about them.</summary>
    public interface IConfigurableImportManager<TImportProvider>
        where TImportProvider : IImportProvider
    {
        TImportProvider[] GetRegisteredProviders();

        TImportProvider GetProvider(string providerName);

        ImportInfo GetImportInfo(string providerName);
    }
}
