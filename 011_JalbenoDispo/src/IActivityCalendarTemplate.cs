/*
 * Template with a non-null localized name and description that fills a given activity calendar.
 */
namespace Jalbeno.Dispo
{
	using Data = Jalbeno.DataClasses;

	using Framework.Annotations;
	using Framework.Localization;

	public interface IActivityCalendarTemplate
	{
		[NotNull, LocalizationRequired]
		string Name { get; }

		[NotNull, LocalizationRequired]
		string Description { get; }

		void CreateNewActivityList([NotNull] Data.Plan.ts_DataActivityCalendar plan);
	}
}
