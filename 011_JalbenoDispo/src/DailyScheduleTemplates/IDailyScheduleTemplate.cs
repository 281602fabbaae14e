/*
 * Template that configures a daily schedule. Its name and description are localized, but only the
 * plan parameter carries a NotNull annotation.
 */
namespace Jalbeno.Dispo.DailyScheduleTemplates
{
	using Data = Jalbeno.DataClasses;
	using Framework.Annotations;
	using Framework.Localization;

	/// <summary>
	/// Interface for daily schedule templates.
	/// </summary>
	public interface IDailyScheduleTemplate
	{
		[LocalizationRequired]
		string Name { get; }

		[LocalizationRequired]
		string Description { get; }

		void ConfigureSchedule([NotNull] Data.Plan.ts_DataDailySchedule plan);
	}
}
