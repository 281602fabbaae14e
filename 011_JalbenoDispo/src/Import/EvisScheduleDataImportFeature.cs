/*
 * Declares the feature for importing schedule data from one provider. Its id is a constant, and
 * its name, category and description come from resources.
 */
using System.Linq;
using Jalbeno.Core.Features;
using Jalbeno.DataClasses;
using Jalbeno.Dispo.Properties;

namespace Jalbeno.Dispo.Import
{
	public class EvisScheduleDataImportFeature : IFeature
	{
		public const string FeatureID = "jalbeno.dispo.import.evisscheduledataimport";
		public string Id => FeatureID;
		public string Name => Resources.EvisScheduleDataImportProvider_Name;
		public string Category => Resources.EvisScheduleDataImportFeature_Category;
		public string Description => Resources.EvisScheduleDataImportProvider_Description;

		/// <summary>
		/// This is true only when at least one ScheduleDataImport global setting names the Evis
		/// provider id. The settings are queried on every read, and an empty list gives false.
		/// </summary>
		public bool IsAvailableByDefault =>
			ts_DataSetting_C.GetGlobalSettings("ScheduleDataImport")
				.GetKeyAndSettings<ScheduleDataImportSettings>().Any(s =>
					s.Item2.ScheduleDataImportProviderId ==
					"EvisScheduleDataImportProvider");
	}
}
