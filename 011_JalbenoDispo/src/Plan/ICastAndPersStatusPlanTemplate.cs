/*
 * Template for cast and personnel status plans, with a non-null localized name and description and
 * a method that fills a given plan.
 */
namespace Jalbeno.Dispo.Plan
{
	using Data = Jalbeno.DataClasses;
	using Framework.Annotations;
	using Framework.Localization;

	/// <summary>
	/// Interface for CastAndPersStatus templates.
	/// </summary>
	public interface ICastAndPersStatusPlanTemplate
	{
		[LocalizationRequired]
		[NotNull]
		string Name { get; }

		[LocalizationRequired]
		[NotNull]
		string Description { get; }

		void CreateNewActivityList([NotNull] Data.Plan.CastAndPersStatusPlan.ts_DataCastAndPersStatusPlan plan);
	}
}
