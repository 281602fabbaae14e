/*
 * Export manager for wage data providers that also loads and saves the settings of each profile.
 * Loading may return null.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Export
{
	public interface IWageDataExportManager : IConfigurableExportManager<IWageDataExportProvider>
	{
		WageDataExportProfileSettingsData? GetWageDataExportProfileSettingsData(ts_DataWageDataExportProfile exportProfile);

		void SaveWageDataExportProfileSettingsData(WageDataExportProfileSettingsData settingsData);
	}
}
