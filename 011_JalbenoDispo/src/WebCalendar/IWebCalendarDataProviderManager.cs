using Jalbeno.Core.Export;
using Jalbeno.DataClasses.WebCalendar;

namespace Jalbeno.Dispo.WebCalendar {
  /// <summary>
  /// Manager for all known <see cref="IWebCalendarDataProvider" />.
  /// </summary>
  public interface IWebCalendarDataProviderManager : IConfigurableExportManager<IWebCalendarDataProvider>,
                                                     IExportManager<IWebCalendarDataProvider, ExportInfo> {
    #region Methoden

    /// <summary>Both base interfaces declare these; one member each answers for both.</summary>
    new IWebCalendarDataProvider[] GetRegisteredProviders();

    new IWebCalendarDataProvider GetProvider(string providerName);

    new ExportInfo GetExportInfo(string providerName);

    /// <summary>
    /// Method to get the settings object for a given profile.
    /// </summary>
    /// <param name="webCalendarProfile">The profile to get the settings from.</param>
    /// <returns>Resulting settings object.</returns>
    WebCalendarProfileSettingsData GetWebCalendarProfileSettingsData(ts_DataWebCalendarProfile webCalendarProfile);

    /// <summary>
    /// Method to save a settings for a profile to the DB.
    /// </summary>
    void SaveWebCalendarProfileSettings(WebCalendarProfileSettingsData profileSettingsData);

		/// <summary>
		/// Liefert ein neues Profile für den provider <paramref name="providerId"/>.
		/// </summary>
    ts_DataWebCalendarProfile GetNewWebCalendarProfile(string providerId, string profileName);

    #endregion Methoden
  }
}
