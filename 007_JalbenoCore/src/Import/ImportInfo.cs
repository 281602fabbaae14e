/*
 * Plain settable data: configurability, settings pages, settings type names and provider id, with
 * no logic.
 */
namespace Jalbeno.Core.Import
{
	public class ImportInfo : IImportInfo
	{
		public bool IsConfigurable { get; set; }

		public bool HasSettingsPages { get; set; }

		public string[] SettingsPagesTypeNames { get; set; }

		public string SettingsTypeName { get; set; }

		public string ProviderId { get; set; }
	}
}
