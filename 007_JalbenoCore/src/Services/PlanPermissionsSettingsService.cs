/*
 * Reads, creates and evaluates plan permission records that tie a plan layout to user groups, and
 * also checks the general Plan-area permissions of a user for an owner group.
 * IsUserAllowedToOutputSchedule and GetEarliestHistorySinceDate both get their records through
 * GetPlanPermissionSettingsForUser, which filters by the user's groups via
 * GetPlanPermissionSettings. Record collections are built against the current connection on each
 * call. Only the collection used to create new records is kept, and it is created lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Services
{
	[UsedImplicitly]
	public partial class PlanPermissionsSettingsService : Interfaces.IPlanPermissionsSettingsService
	{
		private readonly ISecurityService m_securityService;
		/// <summary>
		/// Built on the first call to GetNewPlanPermissionSettings and reused after that; it serves
		/// only as a source of new records.
		/// </summary>
		private readonly Lazy<ts_DataPlanLayoutPermission_C> m_planPermissionSettingsDal;

		public PlanPermissionsSettingsService(ISecurityService securityService)
		{
			m_securityService = securityService;

			m_planPermissionSettingsDal =
				new Lazy<ts_DataPlanLayoutPermission_C>(() =>
				                                        	{
				                                        		return new ts_DataPlanLayoutPermission_C(DataClasses.Global.ts_evt.aktConnection, -100);
				                                        	});
		}

		/// <summary>
		/// The user parameter is the set of users or groups to filter by and may be null, which is
		/// passed on to the filter as is.
		/// </summary>
		public IList<ts_DataPlanLayoutPermission> GetPlanPermissionSettings(ts_DataPlanLayout plan, [CanBeNull] IEnumerable<ts_DataUser> user)
		{
			return new ts_DataPlanLayoutPermission_C(DataClasses.Global.ts_evt.aktConnection,
			                                         new PlanPermissionSettingsFilter
			                                         	{
			                                         		Plan = plan,
			                                         		Users = user
			                                         	});
		}

		public ts_DataPlanLayoutPermission GetNewPlanPermissionSettings(ts_DataPlanLayout plan, ts_DataUser user)
		{
			var newSettings = m_planPermissionSettingsDal.Value.GetNew();

			newSettings.Plan = plan;
			newSettings.User = user;

			return newSettings;
		}

		public bool IsUserAllowedToOutputSchedule([CanBeNull] ts_DataUser user, ts_DataPlanLayout schedule, Zeitraum period)
		{
			IList<ts_DataPlanLayoutPermission> relevantPlanPermissions = GetPlanPermissionSettingsForUser(user, schedule);

			// No matching records means no restriction, so output is allowed; a null user also
			// lands here when its null group list yields no records.
			if (relevantPlanPermissions == null || relevantPlanPermissions.Count == 0)
			{
				return true;
			}

			// Allowed when at least one record has PublishInWeb set to anything other than
			// NotUsed.
			bool allowed = relevantPlanPermissions.Aggregate(false, (current, setting) => current | setting.PublishInWeb != DataClasses.Production.SharingStatus.NotUsed);

			// The covered span runs from the earliest Start to the latest End over all records.
			// For example, records for Jan 1–31 and Mar 1–31 give Jan 1 to Mar 31, so a Jan 10 to
			// Mar 5 period passes.
			DateTime start = relevantPlanPermissions.Min(s => s.Start);
			DateTime end = relevantPlanPermissions.Max(s => s.End);

			allowed &= start <= period.Start && end >= period.End;

			return allowed;
		}

		public DateTime? GetEarliestHistorySinceDate([CanBeNull] ts_DataUser user, ts_DataPlanLayout schedule)
		{
			var relevantPlanPermissions = GetPlanPermissionSettingsForUser(user, schedule);

			if (relevantPlanPermissions == null || relevantPlanPermissions.Count == 0)
			{
				return null;
			}

			// With several groups, the earliest ShowHistorySince wins.
			return relevantPlanPermissions.Min(s => s.ShowHistorySince);
		}

		public IEnumerable<ts_DataPlanLayoutPermission> GetPlanPermissionsForUser(ts_DataUser user)
		{
			var userGroups = user.MemberOfGroups;


			// The user must not be null. A user without groups gets an empty result without any
			// query.
			if (userGroups == null || userGroups.Count == 0)
			{
				return Enumerable.Empty<ts_DataPlanLayoutPermission>();
			}

			return new ts_DataPlanLayoutPermission_C(DataClasses.Global.ts_evt.aktConnection, new PlanPermissionSettingsFilter { Users = userGroups });
		}

		public bool IsUserAllowedToEditPlan(ts_DataUser user, ts_DataOwnerGroup group)
		{
			// True if any Plan-area permission for this owner group grants write with exactly
			// Allow.
			return
				new ts_DataPermission_C(DataClasses.Global.ts_evt.aktConnection, user, ts_DataPermission.ts_PermissionArea.Plan)
					.Any(ug => ug.HasWritePermission == GroupRight.Allow && ug.OwnerGroupId == group.OwnerGroupId);
		}

		public bool IsUserAllowedToSeePlanPermissions(ts_DataUser user, ts_DataOwnerGroup group)
		{
			// Unlike the edit checks, any write right at or above UseDefaultPermissions is enough
			// here, but the CanDefinePlanPermissions option flag must still be set.
			return
				new ts_DataPermission_C(DataClasses.Global.ts_evt.aktConnection, user, ts_DataPermission.ts_PermissionArea.Plan)
					.Any(ug => ug.HasWritePermission >= GroupRight.UseDefaultPermissions && ug.OwnerGroupId == group.OwnerGroupId
					           && ((PlanDataPermissions) ug.OptionsFlag).HasFlag(PlanDataPermissions.CanDefinePlanPermissions));
		}

		public bool IsUserAllowedToEditPlanPermissions(ts_DataUser user, ts_DataOwnerGroup group)
		{
			return
				new ts_DataPermission_C(DataClasses.Global.ts_evt.aktConnection, user, ts_DataPermission.ts_PermissionArea.Plan)
					.Any(ug => ug.HasWritePermission == GroupRight.Allow && ug.OwnerGroupId == group.OwnerGroupId
					           && ((PlanDataPermissions) ug.OptionsFlag).HasFlag(PlanDataPermissions.CanDefinePlanPermissions));
		}

		private IList<ts_DataPlanLayoutPermission> GetPlanPermissionSettingsForUser([CanBeNull] ts_DataUser user, ts_DataPlanLayout schedule)
		{
			// A null user yields a null group list, which is passed on unchanged.
			IList<ts_DataUser> userGroups = user?.MemberOfGroups;

			return GetPlanPermissionSettings(schedule, userGroups);
		}
	}
}
