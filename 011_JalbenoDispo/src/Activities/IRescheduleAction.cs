/*
 * A reschedule operation with a localized caption, a UI mode, its own activity loading, parameter
 * checking and a run step that returns an OperationResult.
 */
namespace Jalbeno.Dispo.Activities
{
	using System.Collections.Generic;

	using Framework.Annotations;

	using DataClasses.Dispo;

	using Framework;
	using Framework.Localization;

	public interface IRescheduleAction : ICanRescheduleActivity
	{
		[NotNull, LocalizationRequired]
		string Caption { get; }

		OperationResult Run([NotNull] IEnumerable<ts_DataActivity> activities, [NotNull] RescheduleActivitiesParameter parameter);

		RescheduleUiMode UiMode { get; }

		[NotNull]
		IEnumerable<ts_DataActivity> LoadActivities([NotNull] RescheduleActivitiesParameter parameter);

		/// <summary>
		/// Returns an OperationResult rather than throwing when the parameter is unfit for this
		/// action.
		/// </summary>
		OperationResult VerifyParameters([NotNull] RescheduleActivitiesParameter parameter);
	}
}
