/*
 * Template with a non-null localized name and description that fills a master plan.
 */
namespace Jalbeno.Dispo
{
	using Data = DataClasses;

	using Framework.Annotations;
	using Framework.Localization;

	public interface ILinePerDayPlanTemplate
	{
		[NotNull, LocalizationRequired]
		string Name { get; }

		[NotNull, LocalizationRequired]
		string Description { get; }

		void CreateNewLinePerDayPlan([NotNull] Data.Plan.ts_DataMasterPlan plan);
	}
}
