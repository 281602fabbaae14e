/*
 * Answers permission questions for the signed-in user about activities, activity types,
 * productions, tours, contracts and cost centers, using the user groups and database roles reached
 * through ts_evt.Security and the master data in ts_evt.DataCache. Derived sets are built lazily
 * on first request and kept in fields, with null meaning "not yet computed". Two event
 * subscriptions made in the constructor invalidate these caches: master data changes drop only the
 * activity-type caches, while the reset-cache event drops every cached value. Contract questions
 * are passed on to the validation service, and only the writable status list per contract type is
 * cached here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.Commands;
using Jalbeno.Core.Events;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Core.MasterData;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Tours;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// Servicesprovider der den angemeltden Benutzer betrifft
    /// </summary>
    public partial class UserService : IUserService
    {

        private readonly IValidationService m_validationService;
        private readonly ISecurityService m_securityService;
        /// <summary>
        /// Cached result of CanAddActivities; null until first read and again after the reset-cache
        /// event.
        /// </summary>
        private bool? m_canAddActivities;
        private HashSet<ts_DataActivityType> m_activityTypesToWrite;
        private List<ts_DataOwnerGroup> m_activityTypeGroupsToWrite;

        private HashSet<ts_DataOwnerGroup> m_productionGroupsToWrite;
        /// <summary>
        /// Filled one contract type at a time by GetWriteableContractStatus and emptied only by the
        /// reset-cache event.
        /// </summary>
        private readonly Dictionary<ts_DataContractType, List<ts_DataContractApprovalStatus>> m_contractStatusToWrite;
        /// <summary>
        /// Readable cost centers per permission area, built on first request for that area.
        /// </summary>
        readonly Dictionary<ts_DataPermission.ts_PermissionArea, IList<ts_DataCostCenter>> m_readableCostCenter;
        public UserService(IValidationService validationService, IEventAggregator aggregator, ISecurityService securityService)
        {
            m_validationService = validationService;
            m_securityService = securityService;
            m_contractStatusToWrite = new Dictionary<ts_DataContractType, List<ts_DataContractApprovalStatus>>();
            m_readableCostCenter = new Dictionary<ts_DataPermission.ts_PermissionArea, IList<ts_DataCostCenter>>();
            // Both handlers stay subscribed for the life of this service, so later master data or
            // reset events keep clearing the caches.
            aggregator.GetEvent<NotifyMasterDataChangedEvent>().Subscribe(OnMasterDataChanged);
            aggregator.GetEvent<ResetCacheEvent>().Subscribe(OnReLoginDataChanged);
        }

        private void OnMasterDataChanged(Type dataType)
        {
            
            // Only these four master data types reset the activity-type caches; changes to any
            // other type leave every cache in place.
            if ( dataType.EqualsAny(typeof(ts_DataActivityTypeGroup), typeof(ts_DataActivityType), typeof(ts_DataCastRule), typeof(ts_DataRoleType)))
            {
                m_activityTypesToWrite = null;
                m_activityTypeGroupsToWrite = null;
            }
        }

        /// <summary>
        /// Clears every cache so the next calls recompute against the current user. The two
        /// dictionaries are readonly, so they are emptied rather than replaced.
        /// </summary>
        private void OnReLoginDataChanged(object temp)
        {
            m_activityTypesToWrite = null;
            m_activityTypeGroupsToWrite = null;
            m_productionGroupsToWrite = null;
            m_contractStatusToWrite.Clear();
            m_readableCostCenter.Clear();
            m_canAddActivities = null;
        }

        public HashSet<ts_DataActivityType> GetActivityTypesToWrite
        {
            get
            {
                if (m_activityTypesToWrite == null)
                {
                   
                    // Activity types whose category is not a defined ActivityTypeCategory value
                    // are left out before the owner-group test.
                    var types = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(n=>Enum.IsDefined(typeof(ActivityTypeCategory), n.ActivityTypeCategory));
                    // A type is writable if it lists no writing owner groups at all, or if one of
                    // its group ids matches a group where the user has Resources write right.
                    // Example: a type writable by groups {3, 7} and a user with group 7 gives a
                    // match; a type with no groups is included for every user.
                    m_activityTypesToWrite = types.Where(t => t.WritingOwnerGroups.OwnerGroups.Count == 0
                        || t.WritingOwnerGroups.OwnerGroups.Select(g => g.OwnerGroupId).Intersect(GetActivityTypeGroups().Select(g => g.OwnerGroupId)).Any()).ToHashSet();
                }

                return m_activityTypesToWrite;
            }
        }

        private IList<ts_DataOwnerGroup> GetActivityTypeGroups()
        {
            if (m_activityTypeGroupsToWrite == null)
            {
                // Owner groups in which the user holds write right in the Resources area.
                m_activityTypeGroupsToWrite = ts_evt.Security.User.UserGroups.Where(g => g.PermissionArea == ts_DataPermission.ts_PermissionArea.Resources && g.HasWriteRight).Select(g => g.OwnerGroup).ToList();
            }    
            return m_activityTypeGroupsToWrite;
        }

        public IList<ts_DataActivityStatus> GetActivityStatusToWrite()
        {
            var types = GetActivityTypesToWrite;
            var prodGroups = GetProductionGroupsWrite;

            // The full status list is returned only when the user can write at least one activity
            // type and has at least one writing group. Otherwise members of the
            // EditActivityRequests role get just the room-reservation statuses, and everyone else
            // gets an empty list.
            if (types.Count > 0 && prodGroups.Count > 0)
            {
                return ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>();
            }
            return ts_evt.Security.IsMemberInDatabaseRole("EditActivityRequests")
                ? ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>().Where(a => a.IsRoomReservationStatus).ToList()
                : new List<ts_DataActivityStatus>(0);
        }

        public HashSet<ts_DataOwnerGroup> GetProductionGroupsWrite
        {
            get
            {
                if (m_productionGroupsToWrite == null)
                {
                    // Uses the same Resources write filter as GetActivityTypeGroups but is cached
                    // separately as a hash set.
                    m_productionGroupsToWrite = ts_evt.Security.User.UserGroups.Where(g => g.PermissionArea == ts_DataPermission.ts_PermissionArea.Resources && g.HasWriteRight).Select(g => g.OwnerGroup).ToHashSet();
                }

                return m_productionGroupsToWrite;
            }
        }

        public bool IsActivityDeletable([NotNull]ts_DataActivity activity)
        {
            // Anything writable is also deletable.
            if (IsActivityWritable(activity))
            {
                return true;
            }
            // For the Mietbelegung production this always yields false, because IsActivityWritable
            // already returns false for that id.
            if (activity.ProductionId == FixProductionIds.Mietbelegung.GetVal())
                return false;
            // Otherwise only the creator who is in the EditActivityRequests role may delete, and
            // unlike the write check, the activity status is not consulted.
            return activity.UserCreate == ts_evt.Security.User && ts_evt.Security.IsMemberInDatabaseRole("EditActivityRequests");
        }
        public bool IsActivityWritable([NotNull]ts_DataActivity activity)
        {
            if (activity == null)
            {
                return false;
            }
            if (activity.ProductionId == FixProductionIds.Mietbelegung.GetVal())
                return false;
            // Both the activity type and the activity's production must be writable.
            if (GetActivityTypesToWrite.Contains(activity.ActivityType) && IsProductionWritable(activity.Production))
            {
                return true;
            }
            // Fallback: the creator in the EditActivityRequests role may still write while the
            // status is a room-reservation status.
            return activity.UserCreate == ts_evt.Security.User && activity.ActivityStatus.IsRoomReservationStatus && ts_evt.Security.IsMemberInDatabaseRole("EditActivityRequests");
        }

        public bool IsActivityDetailsWritable([NotNull]ts_DataActivity activity)
        {
            if (activity == null)
            {
                return false;
            }
            if (IsActivityWritable(activity))
            {
                return true;
            }
            // Either of these two group memberships grants detail edits even when the activity
            // itself is not writable.
            if (m_securityService.IsMemberOf("Vorverkauf ändern"))
            {
                return true;
            }

            if (m_securityService.IsMemberOf("CostsWrite"))
            {
                return true;
            }

            return false;
        }
        public bool IsActivitySubscriptionsWritable([NotNull]ts_DataActivity activity)
        {
            if (activity == null)
            {
                return false;
            }
            if (IsActivityWritable(activity))
            {
                return true;
            }
            // Subscriptions accept only the first of the two memberships that
            // IsActivityDetailsWritable accepts; CostsWrite is not enough here.
            if (m_securityService.IsMemberOf("Vorverkauf ändern"))
            {
                return true;
            }
            return false;
        }

        public bool CanWriteSecretActivities([NotNull] ts_DataActivity activity)
        {
            // Secret data needs general write access first.
            if (!IsActivityWritable(activity))
            {
                return false;
            }
            // It then needs a Productions group with write right for the production's owner group
            // and the WriteSecret flag set. An activity without a production yields false.
            return activity.Production != null && ts_evt.Security.User.UserGroups.Any(ug => ug.OwnerGroup == activity.Production.OwnerGroup && ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Productions && ug.HasWriteRight && ((ActivityDataPermissions)ug.OptionsFlag).HasFlag(ActivityDataPermissions.WriteSecret));
        }


        public bool CanAddTourPersons([NotNull] ts_DataTour tour)
        {
            // Only the AddPersons flag for the tour's owner group is checked here; HasWriteRight
            // is not.
            return ts_evt.Security.User.UserGroups.Any(ug => ug.OwnerGroup == tour.OwnerGroup && ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Tours && ((ToursDataPermission)ug.OptionsFlag).HasFlag(ToursDataPermission.AddPersons));
        }

        public bool CanWriteAnySecretActivity()
        {
            return ts_evt.Security.User.UserGroups.Any(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Productions && ug.HasWriteRight && ((ActivityDataPermissions)ug.OptionsFlag).HasFlag(ActivityDataPermissions.WriteSecret));
        }

        public bool CanReadTourAttachments([NotNull] ts_DataTour tour)
        {
            // Any Tours group carrying ReadAttachments is enough; the tour's owner group is not
            // compared.
            return ts_evt.Security.User.UserGroups.Any(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Tours && ((ToursDataPermission)ug.OptionsFlag).HasFlag(ToursDataPermission.ReadAttachments));
        }

        public bool CanWriteTourAttachments([NotNull] ts_DataTour tour)
        {
            return ts_evt.Security.User.UserGroups.Any(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Tours && ((ToursDataPermission)ug.OptionsFlag).HasFlag(ToursDataPermission.WriteAttachments));
        }

        public bool IsActivityTypeWritable(ts_DataActivityType activityType)
        {
            return GetActivityTypesToWrite.Contains(activityType);
        }

        public bool IsWritable([NotNull]ts_DataActivityType activityType, ts_DataProduction production)
        {
            return IsActivityTypeWritable(activityType) && IsProductionWritable(production);
        }

        public bool IsProductionWritable(ts_DataProduction production)
        {
            // An absent production or id 0 imposes no restriction on writing.
            if (production == null || production.ProductionId == 0)
            {
                return true;
            }
            return ts_evt.Security.User.RightInGroup(production.OwnerGroup, ts_DataPermission.ts_PermissionArea.Productions) == GroupRight.Write;
        }

        public bool IsProductionReadable(ts_DataProduction production)
        {
            if (production == null || production.ProductionId == 0)
            {
                // In the same case reading returns false, the opposite of IsProductionWritable.
                return false;
            }
            // Uses the ReadProductions area, where any right other than Nothing counts.
            return ts_evt.Security.User.RightInGroup(production.OwnerGroup, ts_DataPermission.ts_PermissionArea.ReadProductions) != GroupRight.Nothing;
        }

        public bool CanAddActivities
        {
            get
            {
                // Since && binds tighter than ||, this is (writable types exist and some
                // Productions group has write right) or membership in EditActivityRequests. The
                // result is computed once and then kept until the reset-cache event.
                m_canAddActivities ??= GetActivityTypesToWrite.Count > 0 && ts_evt.Security.User.UserGroups.Any(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.Productions && n.HasWriteRight) || ts_evt.Security.IsMemberInDatabaseRole("EditActivityRequests");
                return m_canAddActivities.Value;
            }
        }

        public bool IsContractStatusEditable(ts_DataContract contract)
        {
            return m_validationService.IsContractStatusEditable(contract);
        }

        public bool IsContractEditable(ts_DataContract contract)
        {
            return m_validationService.IsContractEditable(contract);
        }

        public IList<ts_DataContractApprovalStatus> GetWriteableContractStatus(ts_DataContractType contractType)
        {
            // On a miss the validation service is asked once for this contract type, and the same
            // list is returned on later calls.
            if (!m_contractStatusToWrite.TryGetValue(contractType, out var sc))
            {
                sc = m_validationService.GetPersContractStatus(contractType);
                m_contractStatusToWrite.Add(contractType, sc);
            }
            return sc;
        }

        public Dictionary<ts_DataContractType, List<ts_DataContractApprovalStatus>> GetContractTypesAndStatusToEdit()
        {
            // Not cached; every call goes to the validation service.
            return m_validationService.GetContractTypesAndStatusToEdit();
        }

        public IList<ts_DataCostCenter> GetReadableCostCenter(ts_DataPermission.ts_PermissionArea permissionArea)
        {
            if (m_readableCostCenter.TryGetValue(permissionArea, out var temp))
            {
                return temp;
            }


            // Every group the user has in the given area counts, whatever its right level.
            var groups = ts_evt.Security.User.UserGroups.Where(ug => ug.PermissionArea == permissionArea).Select(ug => ug.OwnerGroup).ToHashSet();
            // A cost center is readable if any of its owner groups is among those groups. Example:
            // a center owned by {2, 5} and a user with group 5 in the area gives a match.
            temp = ts_evt.DataCache.GetMasterDataList<ts_DataCostCenter_C, ts_DataCostCenter>().Where(cc=>cc.OwnerGroups.Intersect(groups).Any()).ToList();
            m_readableCostCenter.Add(permissionArea, temp);
            return temp;

        }
    }
}
