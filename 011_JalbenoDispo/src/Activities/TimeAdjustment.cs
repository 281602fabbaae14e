/*
 * Chooses how an activity's times are adjusted when they change.
 */
namespace Jalbeno.Dispo.Activities
{
	public enum TimeAdjustment
	{
		KeepDuration,
		KeepNotSpecifiedStartOrEndTime
	}
}
