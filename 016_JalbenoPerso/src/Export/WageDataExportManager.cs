/*
 * Extends the configurable export manager with loading and saving of a wage export profile
 * together with its provider's typed settings. Settings are kept on the profile as an XML string.
 * Loading turns that string into an object of the type named by the provider's export info, and
 * saving turns the object back into XML before the profile is stored.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export
{
    public class WageDataExportManager : ConfigurableExportManagerBase<IWageDataExportProvider>, IWageDataExportManager
    {
        public WageDataExportManager(IEnumerable<IWageDataExportProvider> providers)
            : base(providers)
        {
        }

        public WageDataExportProfileSettingsData GetWageDataExportProfileSettingsData(ts_DataWageDataExportProfile exportProfile)
        {
            var exportProfileSettingsData = new WageDataExportProfileSettingsData();
            exportProfileSettingsData.ExportProfile = exportProfile;

            var exportInfo = GetExportInfo(exportProfile.ExportProvider);
            exportProfileSettingsData.ExportInfo = exportInfo;

            if (exportInfo.IsConfigurable)
            {
                // Type.GetType resolves the stored name; a name that is not assembly-qualified is
                // found only in the calling assembly or the core library.
                var settingsType = Type.GetType(exportInfo.SettingsTypeName);
                object settings = null;
                if (!string.IsNullOrEmpty(exportProfile.ExportProviderSettings))
                {
                    settings = ts_Serialization.DeserializeFromXmlString(settingsType, exportProfile.ExportProviderSettings);
                }

                // An empty stored string, or XML that deserializes to null, falls back to an
                // instance resolved from the dependency container.
                if (settings == null)
                {
                    settings = Dependency.Resolve(settingsType);
                }

                exportProfileSettingsData.ExportProviderSettings = settings;
            }

            return exportProfileSettingsData;
        }

        public void SaveWageDataExportProfileSettingsData(WageDataExportProfileSettingsData settingsData)
        {
            var exportProfile = settingsData.ExportProfile;

            var settingsTypeName = settingsData.ExportInfo.SettingsTypeName;
            // Providers without a settings type leave the profile's stored settings string
            // untouched.
            if (!string.IsNullOrEmpty(settingsTypeName))
            {
                var settingsType = Type.GetType(settingsTypeName);
                exportProfile.ExportProviderSettings = ts_Serialization.SerializeToXmlString(settingsType, settingsData.ExportProviderSettings);
            }

            exportProfile.Save();
        }
    }

    /// <summary>
    /// Carries a profile, its provider's export info and the deserialized settings object between
    /// the load and save methods above.
    /// </summary>
    public class WageDataExportProfileSettingsData
    {
        public ts_DataWageDataExportProfile ExportProfile { get; set; }

        public ExportInfo ExportInfo { get; set; }

        public object ExportProviderSettings { get; set; }
    }
}
