/*
 * Connects web calendar profiles with their providers' settings objects, building on
 * ConfigurableExportManagerBase. A profile stores its provider id and its settings as an XML
 * string. GetWebCalendarProfileSettingsData turns that string into a typed object for editing, and
 * SaveWebCalendarProfileSettings serializes it back and saves the profile.
 * GetNewWebCalendarProfile builds a profile carrying the provider's default settings and returns
 * it without saving. WebCalendarProfileSettingsData carries the profile, export info and settings
 * object between these steps.
 */
namespace Jalbeno.Dispo.WebCalendar
{
	using System;
	using System.Collections.Generic;
	using Jalbeno.Core.Export;
	using Jalbeno.Core.InversionOfControl;
	using Jalbeno.DataClasses;
	using Jalbeno.DataClasses.Security;
	using Jalbeno.DataClasses.WebCalendar;
	using Jalbeno.Framework;
	using Jalbeno.Framework.Tools;

	public class WebCalendarDataProviderManager : ConfigurableExportManagerBase<IWebCalendarDataProvider>, IWebCalendarDataProviderManager
	{
		public WebCalendarDataProviderManager(IEnumerable<IWebCalendarDataProvider> providers)
			: base(providers) {}

		public WebCalendarProfileSettingsData GetWebCalendarProfileSettingsData(ts_DataWebCalendarProfile webCalendarProfile)
		{
			var result = new WebCalendarProfileSettingsData();
			result.WebCalendarProfile = webCalendarProfile;

			var exportInfo = GetExportInfo(webCalendarProfile.WebCalendarDataProvider);
			result.ExportInfo = exportInfo;

			// Settings are only loaded for configurable providers; otherwise
			// WebCalendarDataProviderSettings stays null.
			if (exportInfo.IsConfigurable)
			{
				// Type.GetType needs an assembly-qualified name for types in other assemblies and
				// returns null for a name it cannot resolve.
				var settingsType = Type.GetType(exportInfo.SettingsTypeName);
				object settings = null;

				if (!string.IsNullOrEmpty(webCalendarProfile.WebCalendarDataProviderSettings))
					settings = ts_Serialization.DeserializeFromXmlString(settingsType, webCalendarProfile.WebCalendarDataProviderSettings);

				// With no stored XML, or XML that deserializes to null, a fresh instance comes
				// from Dependency.Resolve rather than from the provider's CreateDefaultSettings.
				if (settings == null)
					settings = Dependency.Resolve(settingsType);

				result.WebCalendarDataProviderSettings = settings;
			}

			return result;
		}

		/// <summary>
		/// Settings are serialized only when the export info names a settings type. The profile is
		/// saved in either case.
		/// </summary>
		public void SaveWebCalendarProfileSettings(WebCalendarProfileSettingsData profileSettingsData)
		{
			var profile = profileSettingsData.WebCalendarProfile;
			var settingsTypeName = profileSettingsData.ExportInfo.SettingsTypeName;

			if (!string.IsNullOrEmpty(settingsTypeName))
			{
				var settingsType = Type.GetType(settingsTypeName);
				var settingsXml = ts_Serialization.SerializeToXmlString(settingsType, profileSettingsData.WebCalendarDataProviderSettings);

				profile.WebCalendarDataProviderSettings = settingsXml;
			}

		    profile.Save();
		}

		/// <summary>
		/// Each new profile gets a fresh random PublicProfileId.
		/// </summary>
		public ts_DataWebCalendarProfile GetNewWebCalendarProfile(string providerId, string profileName)
		{
		    var webCalendarProfile = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataWebCalendarProfile_C, ts_DataWebCalendarProfile>();
		    webCalendarProfile.PublicProfileId = Guid.NewGuid();
		    webCalendarProfile.WebCalendarDataProvider = providerId;
		    webCalendarProfile.Name = profileName;

		    var provider = GetProvider(providerId);
			var settings = provider.CreateDefaultSettings();
		    webCalendarProfile.WebCalendarDataProviderSettings = ts_Serialization.SerializeToXmlString(provider.SettingsType, settings);

			return webCalendarProfile;
		}
	}

    /// <summary>
    /// Carries a profile, its provider's export info, and the deserialized settings object between
    /// loading and saving.
    /// </summary>
    public class WebCalendarProfileSettingsData
    {
        public ts_DataWebCalendarProfile WebCalendarProfile { get; set; }
        public IExportInfo ExportInfo { get; set; }
        public object WebCalendarDataProviderSettings { get; set; }
    }
}
