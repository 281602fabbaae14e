/*
 * Sends activity request notifications to the planning manager or the requester, each returning a
 * non-null OperationResult.
 */
namespace Jalbeno.Dispo.ActivityRequests
{
	using Framework;
	using Framework.Annotations;

	using DataClasses.Dispo;

	public interface IActivityRequestNotifyingService
	{
		[NotNull]
		OperationResult NotifyPlaningManager([NotNull] ts_DataActivity activity);

		[NotNull]
		OperationResult NotifyRequester([NotNull] ts_DataActivity activity);
	}
}
