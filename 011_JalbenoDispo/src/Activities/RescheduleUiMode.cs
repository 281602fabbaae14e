/*
 * Selects which reschedule UI layout the caller shows for an action.
 */
namespace Jalbeno.Dispo.Activities
{
	public enum RescheduleUiMode
	{
		Default = 0,
		StageSwitch,
		Delete,
		CopyToVariant,
		MovePeriod,
		Release
	}
}
