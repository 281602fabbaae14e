#region

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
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

		/// <summary>The filter settings stored alone with the export (the older versions); null when none are stored.</summary>
		public static ExtendedFilterSettings GetExtendedFilterSettings(this IPlanExport export) => Read<ExtendedFilterSettings>(export);

		/// <summary>
		/// Narrows the activity filter by the settings whose switch is on: stages, activity categories, activity
		/// states and the productions' owner groups. Switched-off parts, missing settings and an empty selection (all, as
		/// the tree views show it) leave the filter as it is.
		/// </summary>
		public static void ApplyExtendedFilterSettingsToActivityFilter(this ActivityFilter filter, ExtendedFilterSettings settings)
		{
			if (settings == null) return;
			if (settings.UseStagesFilter)
				filter.Stages = TreeViewHelper.GetStagesByNames(settings.Stages);
			if (settings.UseActivityCategoriesFilter)
				filter.Categories = TreeViewHelper.GetAuffTypesByNames(settings.ActivityCategories);
			if (settings.UseActivityStatusFilter)
				filter.Status = TreeViewHelper.GetActivityStatusByNames(settings.ActivityStatusNames);
			if (settings.UseOwnerGroupsFilter)
				filter.OwnerGroups = DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(settings.OwnerGroups ?? new List<int>());
		}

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
