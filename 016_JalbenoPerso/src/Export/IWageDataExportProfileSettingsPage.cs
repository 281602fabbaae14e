/*
 * A profile settings page that carries wage export settings, which may be null.
 */
using Jalbeno.Core.Export;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.Export
{
	[UsedImplicitly]
	public interface IWageDataExportProfileSettingsPage : IExportProfileSettingsPage
	{
		WageDataExportProfileSettingsData? SettingsData { get; set; }
	}
}
