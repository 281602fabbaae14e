#region

using System;
using System.Linq;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes;

#endregion

namespace Jalbeno.Export
{
	/// <summary>
	///     Exposes constat values for ExportSettings column names.
	/// </summary>
	public static class ExportSettingsHelper
	{
		/// <summary>
		/// Column name under which the extended filter settings are stored.
		/// </summary>
		public const string ExtendedFilterSettingsFieldName = "ExtendedFilterSettings";

		public static JalbenoExportProductionRootSettings GetJalbenoExportProductionRootSettings(this IPlanExport export) => Read<JalbenoExportProductionRootSettings>(export);

		public static void SetJalbenoExportProductionRootSettings(this ts_DataPlanExport export, JalbenoExportProductionRootSettings settings) => Write(export, settings);

		public static CsvExportSettings GetCsvExportSettings(this IPlanExport export) => Read<CsvExportSettings>(export);

		public static void SetCsvExportSettingsSettings(this ts_DataPlanExport export, CsvExportSettings settings) => Write(export, settings);

		/// <summary>
		/// The settings stored with the export (read from its row when the export is no loaded row); null when none of
		/// this kind are stored.
		/// </summary>
		private static T Read<T>(IPlanExport export) where T : class
		{
			var row = export as ts_DataPlanExport
			          ?? new ts_DataPlanExport_C(DataClasses.Global.ts_evt.aktConnection, export.PlanExportID).FirstOrDefault();
			var xml = row?.ExtendedFilterSettings;
			if (string.IsNullOrWhiteSpace(xml)) return null;
			try
			{
				return DataClasses.Global.Serialization.Deserialize<T>(xml);
			}
			catch (InvalidOperationException)
			{
				// settings of another export kind
				return null;
			}
		}

		private static void Write<T>(ts_DataPlanExport export, T settings)
			=> export.ExtendedFilterSettings = DataClasses.Global.Serialization.Serialize(settings);
	}
}
