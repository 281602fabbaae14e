/*
 * Keeps export providers keyed by their Id, each with an ExportInfo built by reading settings
 * attributes off the provider's class. The constructor and RegisterProvider fill both dictionaries
 * under the same Id, and UnregisterProvider removes from both, so the two stay in step. A repeated
 * Id replaces the earlier entry, so the last provider wins. Lookups by name return null rather
 * than throwing when the Id is unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Jalbeno.Core.Export
{
    public abstract class ConfigurableExportManagerBase<TExportProvider> : IConfigurableExportManager<TExportProvider>
        where TExportProvider : class, IExportProvider
    {
        /// <summary>
        /// Both dictionaries use the default string comparer, so Ids match case-sensitively.
        /// </summary>
        protected readonly Dictionary<string, TExportProvider> RegisteredProviders = new Dictionary<string, TExportProvider>();
        protected readonly Dictionary<string, ExportInfo> ExportInfoLookup = new Dictionary<string, ExportInfo>();

        protected ConfigurableExportManagerBase(IEnumerable<TExportProvider> providers)
        {
            foreach (TExportProvider provider in providers)
            {
                RegisteredProviders[provider.Id] = provider;
                ExportInfoLookup[provider.Id] = GetExportInfoData(provider);
            }
        }

        private ExportInfo GetExportInfoData(TExportProvider provider)
        {
            var exportInfo = new ExportInfo
            {
                ProviderId = provider.Id
            };

            Type providerType = provider.GetType();

            // Attributes are read with inherit false, so only those placed directly on the
            // provider's own class count. Without one, IsConfigurable stays false and
            // SettingsTypeName stays null.
            var settingsAttribute = providerType.GetCustomAttribute<ExportSettingsTypeAttribute>(false);

            if (settingsAttribute != null)
            {
                exportInfo.IsConfigurable = true;
                exportInfo.SettingsTypeName = settingsAttribute.SettingsType;
            }

            // Pages are sorted by OrderIndex. With none, HasSettingsPages stays false and
            // SettingsPagesTypeNames stays null rather than becoming an empty array.
            string[] settingsPageTypes = providerType.GetCustomAttributes<ExportSettingsPageAttribute>(false).OrderBy(p => p.OrderIndex).Select(p => p.PageType).ToArray();
            if (settingsPageTypes.Length > 0)
            {
                exportInfo.HasSettingsPages = true;
                exportInfo.SettingsPagesTypeNames = settingsPageTypes;
            }
            return exportInfo;
        }

        /// <summary>Adds the provider under its Id, replacing one registered under the same Id.</summary>
        public void RegisterProvider(TExportProvider provider)
        {
            RegisteredProviders[provider.Id] = provider;
            ExportInfoLookup[provider.Id] = GetExportInfoData(provider);
        }

        public void UnregisterProvider(TExportProvider provider)
        {
            // Removal goes by Id only, so it drops whatever provider is stored under that Id. An
            // unknown Id is ignored.
            RegisteredProviders.Remove(provider.Id);
            ExportInfoLookup.Remove(provider.Id);
        }

        public TExportProvider[] GetRegisteredProviders()
        {
            return RegisteredProviders.Values.ToArray();
        }

        public TExportProvider GetProvider(string providerName)
        {
            TExportProvider result;
            if (RegisteredProviders.TryGetValue(providerName, out result))
            {
                return result;
            }
            return null;
        }

        public ExportInfo GetExportInfo(string providerName)
        {
            ExportInfo result;
            if (ExportInfoLookup.TryGetValue(providerName, out result))
            {
                return result;
            }
            return null;
        }
    }
}
