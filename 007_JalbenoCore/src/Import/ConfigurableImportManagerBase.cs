/*
 * Keeps import providers keyed by their Id, with one ImportInfo for each provider. Both
 * dictionaries are filled once in the constructor and are only read afterwards by the lookup
 * methods. GetProvider and GetImportInfo return null for an unknown name, and GetProvider also
 * returns null for a null name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Core.Import
{
    public abstract class ConfigurableImportManagerBase<TImportProvider> : IConfigurableImportManager<TImportProvider> where TImportProvider : class, IImportProvider
    {
        protected readonly Dictionary<string, TImportProvider> RegisteredProviders = new Dictionary<string, TImportProvider>();
        protected readonly Dictionary<string, ImportInfo> ImportInfoLookup = new Dictionary<string, ImportInfo>();

        protected ConfigurableImportManagerBase(IEnumerable<TImportProvider> providers)
        {
            foreach (var provider in providers)
            {
                // Indexer assignment is used instead of Add, so a later provider with the same Id
                // replaces the earlier one in both dictionaries without an error.
                RegisteredProviders[provider.Id] = provider;
                ImportInfoLookup[provider.Id] = GetImportInfoData(provider);
            }
        }

        private ImportInfo GetImportInfoData(TImportProvider provider)
        {
            // The info records only the provider's Id.
            var result = new ImportInfo();
            result.ProviderId = provider.Id;
            var providerType = provider.GetType();
            return result;
        }

        #region Implementation of IConfigurableImportManager<TImportProvider>

        public TImportProvider[] GetRegisteredProviders()
        {
            return RegisteredProviders.Values.ToArray();
        }

        public TImportProvider GetProvider(string providerName)
        {
            if (providerName != null && RegisteredProviders.TryGetValue(providerName, out var provider))
                return provider;
            return null;
        }

        public ImportInfo GetImportInfo(string providerName)
        {
            if (ImportInfoLookup.TryGetValue(providerName, out var info))
                return info;
            return null;
        }

        #endregion
    }
}
