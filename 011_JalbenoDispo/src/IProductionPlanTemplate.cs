/*
 * Template with a non-null localized name and description that fills a production plan.
 */
namespace Jalbeno.Dispo
{
	using Data = Jalbeno.DataClasses;

	using Framework.Annotations;
	using Framework.Localization;

	public interface IProductionPlanTemplate
	{
		[NotNull, LocalizationRequired]
		string Name { get; }

		[NotNull, LocalizationRequired]
		string Description { get; }

		void CreateNewProductionPlan([NotNull] Data.Plan.ts_DataProductionPlan plan);
	}
}
