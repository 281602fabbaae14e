/*
 * Template contract: a non-null localized name and description, plus a method that fills a given
 * activity plan.
 */
namespace Jalbeno.Dispo.ActivityListTemplates
{
	using Data = Jalbeno.DataClasses;

	using Framework.Annotations;
	using Framework.Localization;

	/// <summary>
	/// Interface for activity list templates.
	/// </summary>
	public interface IActivityListTemplate
	{
		[NotNull, LocalizationRequired]
		string Name { get; }

		[NotNull, LocalizationRequired]
		string Description { get; }

		void CreateNewActivityList([NotNull] Data.Plan.ts_DataActivityPlan plan);
	}
}
