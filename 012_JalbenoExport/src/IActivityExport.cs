using System.ComponentModel;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Export
{
	/// <summary>
	/// This interface must be implemented by a datadict export activity provider.
	/// </summary>
	public interface IActivityExport : IExportProvider
	{
		/// <summary>
		/// Register for the event when your provider reports progress updates.
		/// </summary>
		event ProgressChangedEventHandler ProgressChanged;


		/// <summary>
		/// Issue progress updates to the manager.
		/// </summary>
		/// <remarks>The internal event won't be invoked when false.</remarks>
		bool ReportsProgress { get; set; }


		/// <summary>
		/// Get all export formats supported by the actual provider.
		/// </summary>
		IExportFileFormat[] SupportedExportFormats { get; }


		/// <summary>
		/// Inidcates if a provider supports outputting CAST data.
		/// </summary>
		bool SupportsDisablingCastDataExport { get; }

		/// <summary>
		/// Indicates if a provider supports data filtering.
		/// </summary>
		bool SupportsDataFiltering { get; }


		/// <summary>
		/// The actual supported data filters.
		/// </summary>
		/// <remarks>If <see cref="SupportsDataFiltering"/> is <para>false</para> this property should equal <see cref="ExportDataFilters.None"/>.</remarks>
		ExportDataFilters SupportedDataFilters { get; }


		/// <summary>
		/// Calls the actual export.
		/// </summary>
		/// <param name="settings">The export settings settings for the specified export.</param>
		/// <returns>The export result.</returns>
		ExportResult DoExport(IPlanExport settings);


		/// <summary>
		/// Loads the extended filter settings.
		/// </summary>
		/// <param name="export">The export settings.</param>
		ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export);


		/// <summary>
		/// Saves the extended filter settings.
		/// </summary>
		/// <param name="export">The export settings.</param>
		/// <param name="filterSettings">The filter settings.</param>
		void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings);

		/// <summary>
		/// Loads the export data settings.
		/// </summary>
		/// <param name="export">The export settings.</param>
		ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export);

		/// <summary>
		/// Saves the export data settings.
		/// </summary>
		/// <param name="export">The export settings.</param>
		/// <param name="dataSettings">Export data settings.</param>
		void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings);
	}
}
