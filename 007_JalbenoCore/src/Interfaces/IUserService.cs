using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.DataClasses.Tours;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// USer Service i see as an replacement for the not right working role policies since user roles are not taken serious by a lot of customers
	/// they just grant all rights to all users
	/// </summary>
	public interface IUserService
	{
		/// <summary>
		/// Gets a set of <see cref="ts_DataActivityType"/> that are writeable by the current logged in user
		/// </summary>
		HashSet<ts_DataActivityType> GetActivityTypesToWrite { get; }

		/// <summary>
		/// Gets a list of <see cref="ts_DataActivityStatus"/> that are writeable by the current logged in user
		/// </summary>
		IList<ts_DataActivityStatus> GetActivityStatusToWrite();

		/// <summary>
		/// Checks if the given <paramref name="activity"/> item is writeable by the current logged in user
		/// </summary>
		/// <param name="activity"></param>
		/// <returns></returns>
		bool IsActivityWritable([NotNull] ts_DataActivity activity);

		/// <summary>
		/// Checks if the given <paramref name="activity"/> detail items (Equipment, Miscellaneous)
		/// is writeable by the current logged in user
		/// </summary>
		/// <param name="activity"></param>
		/// <returns></returns>
		bool IsActivityDetailsWritable([NotNull] ts_DataActivity activity);

		/// <summary>
		/// Check if the given <paramref name="activity"/> is deletable by the current logged in user.
		/// </summary>
		/// <param name="activity"></param>
		/// <returns></returns>
		bool IsActivityDeletable([NotNull] ts_DataActivity activity);

		/// <summary>
		/// Check if the given <paramref name="production"/> is writeable by the current logged in user.
		/// </summary>
		/// <param name="production"></param>
		/// <returns></returns>
		bool IsProductionWritable([NotNull] ts_DataProduction production);

		/// <summary>
		/// Check if the given <paramref name="production"/> is readable by the current logged user.
		/// </summary>
		/// <param name="production">Can be <c>null</c>. In that case, the method will return <c>true</c>.</param>
		/// <returns></returns>
		bool IsProductionReadable([CanBeNull] ts_DataProduction production);

		/// <summary>
		/// Check if the status of the given <paramref name="contract"/> is writeable by the currently logged in user. This does not include
		/// whether the contract itself is writeable.
		/// </summary>
		/// <param name="contract"></param>
		/// <returns></returns>
		bool IsContractStatusEditable([NotNull] ts_DataContract contract);

		/// <summary>
		/// Check if the given <paramref name="contract"/> is writeable by the currently logged in user.
		/// </summary>
		/// <param name="contract"></param>
		/// <returns></returns>
		bool IsContractEditable([NotNull] ts_DataContract contract);

		/// <summary>
		/// Check if the currently logged in user is permitted to add new PersoTourPersons to the given tour.
		/// </summary>
		/// <param name="tour"></param>
		/// <returns></returns>
		bool CanAddTourPersons([NotNull] ts_DataTour tour);

		/// <summary>
		/// Check if the currently logged in user is permitted to read the attachments of the given tour.
		/// </summary>
		bool CanReadTourAttachments([NotNull] ts_DataTour tour);

		/// <summary>
		/// Check if the currently logged in user is permitted to write the attachments of the given tour.
		/// </summary>
		bool CanWriteTourAttachments([NotNull] ts_DataTour tour);

		/// <summary>
		/// Checks if the current logged in user has permission to add activities
		/// </summary>
		bool CanAddActivities { get; }

		/// <summary>
		/// Gets a list of <see cref="ts_DataContractApprovalStatus"/> that are writeable by the current logged in user
		/// for the given <paramref name="contractType"/>. This may be a different list than all status values that the contract form
		/// may contain which is defined by the administrative <see cref="ts_DataContractType"/> instances.
		/// </summary>
		IList<ts_DataContractApprovalStatus> GetWriteableContractStatus([NotNull] ts_DataContractType contractType);

		/// <summary>
		/// Gets a dictionary of contracttypes and a list of <see cref="ts_DataContractApprovalStatus"/> that are writeable by the current logged in user
		/// </summary>
		Dictionary<ts_DataContractType, List<ts_DataContractApprovalStatus>> GetContractTypesAndStatusToEdit();

		/// <summary>
		/// Gets a list of <see cref="ts_DataCostCenter"/> that are readable by the current logged in user
		/// </summary>
		IList<ts_DataCostCenter> GetReadableCostCenter(ts_DataPermission.ts_PermissionArea permissionArea);

		/// <summary>
		/// Checks if the activity type can be modified
		/// </summary>
		bool IsActivityTypeWritable([NotNull] ts_DataActivityType activityType);

		/// <summary>
		/// Checks if the activity type can be modified in context of a production
		/// </summary>
		bool IsWritable([NotNull] ts_DataActivityType activityType, ts_DataProduction production);

		/// <summary>
		/// Checks if the activity subscriptions can be modified
		/// </summary>
		bool IsActivitySubscriptionsWritable([NotNull] ts_DataActivity activity);

		/// <summary>
		/// Checks if the secret activity can be written by the current user
		/// </summary>
		bool CanWriteSecretActivities([NotNull] ts_DataActivity activity);

		/// <summary>
		/// Checks if any secret activity can be written by the current user
		/// </summary>
		bool CanWriteAnySecretActivity();
	}
}
