/*
 * Contract for checking whether one activity can be rescheduled.
 */
namespace Jalbeno.Dispo.Activities
{
	using DataClasses.Dispo;

	public interface ICanRescheduleActivity
	{
		bool CanExecute(ts_DataActivity activity);
	}
}
