using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A user, group or database role (table Users). Group memberships and rights are read on first use and
    /// kept until <see cref="ResetUserGroups"/>.
    /// </summary>
    [ts_Table("UserId", "Users", "User")]
    public class ts_DataUser : ts_DataBase
    {
        private List<ts_DataUser> m_memberOfGroups;
        private List<ts_DataPermission> m_userGroups;

        public int UserID => Get<int>("UserId");
        public string UserName { get => Get<string>("UserName"); set => Set("UserName", value); }
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }
        public UserType UserType { get => Get<UserType>("UserType"); set => Set("UserType", (byte)value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public bool IsDbo => UserName == "dbo";
        public bool IsGroup => UserType == UserType.UserGroup;
        public bool IsDatabaseRole => UserType == UserType.DatabaseRole;
        /// <summary>A Windows account (domain\name).</summary>
        public bool IsWindowsUser => UserName?.Contains('\\') == true;
        /// <summary>The account name without domain and without the group mark '#'.</summary>
        public string PureUsername => UserName?.Substring(UserName.LastIndexOf('\\') + 1).TrimStart('#');
        public string FullUserName => PersObject == null ? PureUsername : $"{PersObject.FullName} ({PureUsername})";

        public ts_DataPerson PersObject => PersonId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId.Value);

        /// <summary>A user is the same user wherever it was read (its groups, a validation step's group, ...).</summary>
        public override bool Equals(object obj) => obj is ts_DataUser other && (ReferenceEquals(this, other) || (!IsNew && !other.IsNew && UserID == other.UserID));
        public override int GetHashCode() => IsNew ? base.GetHashCode() : UserID;

        /// <summary>The groups this user is a member of.</summary>
        public IList<ts_DataUser> MemberOfGroups => m_memberOfGroups ??= IsNew ? new List<ts_DataUser>() : new ts_DataUser_C(Connection ?? ts_evt.aktConnection, new UserFilter { GroupsOfUserId = UserID }).ToList();

        /// <summary>The members of this group.</summary>
        public IList<ts_DataUser> UserGroupMembers => IsNew ? new List<ts_DataUser>() : new ts_DataUser_C(Connection ?? ts_evt.aktConnection, new UserFilter { MembersOfGroupId = UserID }).ToList();

        /// <summary>The rights of this user, directly or through its groups.</summary>
        public IList<ts_DataPermission> UserGroups => m_userGroups ??= IsNew ? new List<ts_DataPermission>() : new ts_DataPermission_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The owner groups the user has a right of the area on, optionally only those whose options pass.</summary>
        public IList<int> GetOwnerGroupIds(ts_DataPermission.ts_PermissionArea area, Func<int, bool> options = null)
            => UserGroups.Where(n => n.PermissionArea == area && (options == null || options(n.OptionsFlag))).Select(n => n.OwnerGroupId).Distinct().ToList();

        public void ResetUserGroups()
        {
            m_memberOfGroups = null;
            m_userGroups = null;
        }

        /// <summary>The right on an owner group for an area, or null.</summary>
        public ts_DataPermission GetUserGroup(ts_DataOwnerGroup ownerGroup, ts_DataPermission.ts_PermissionArea area)
            => UserGroups.Where(n => n.OwnerGroupId == ownerGroup.OwnerGroupId && n.PermissionArea == area).OrderByDescending(n => n.HasWritePermission).FirstOrDefault();

        /// <summary>The level of the user's right on an owner group for an area (dbo may do everything).</summary>
        public ts_DataPermission.ts_PermissionRight SQLRightInGroup(ts_DataOwnerGroup ownerGroup, ts_DataPermission.ts_PermissionArea area)
        {
            if (IsDbo) return ts_DataPermission.ts_PermissionRight.Write;
            var right = GetUserGroup(ownerGroup, area);
            if (right == null) return ts_DataPermission.ts_PermissionRight.None;
            return right.HasWritePermission >= GroupRight.Write ? ts_DataPermission.ts_PermissionRight.Write : ts_DataPermission.ts_PermissionRight.View;
        }

        /// <summary>The right on the owner group (by id) for an area, or null.</summary>
        public ts_DataPermission GetUserGroup(int ownerGroupId, ts_DataPermission.ts_PermissionArea area)
            => UserGroups.Where(n => n.OwnerGroupId == ownerGroupId && n.PermissionArea == area).OrderByDescending(n => n.HasWritePermission).FirstOrDefault();

        /// <summary>The user's right on an owner group for an area: write for dbo, no right without a row.</summary>
        public GroupRight RightInGroup(ts_DataOwnerGroup ownerGroup, ts_DataPermission.ts_PermissionArea area)
            => IsDbo ? GroupRight.Write : ownerGroup == null ? GroupRight.NoRight : GetUserGroup(ownerGroup, area)?.HasWritePermission ?? GroupRight.NoRight;

        /// <summary>The roles the user is member of: the groups it belongs to.</summary>
        public IList<DatabaseRole> GetRoleMembers() => MemberOfGroups.Select(g => new DatabaseRole(g)).ToList();

        /// <summary>The seasons the user may see.</summary>
        public IList<ts_DataSeasonPermission> SeasonUser => IsNew ? new List<ts_DataSeasonPermission>() : new ts_DataSeasonPermission_C(Connection ?? ts_evt.aktConnection, this);

        /// <summary>
        /// Options of the duty roster right (Permissions.OptionsFlag of the area DutyRoster); the tree gives no values
        /// for them, these are chosen here.
        /// </summary>
        [Flags]
        public enum DutyRosterRightOptions
        {
            None = 0,
            WithoutReadPastRoster = 1 << 0,
            WithoutReleasedRoster = 1 << 1,
            EditLockedShiftDayPlan = 1 << 2,
        }

        private IList<Perso.ts_DataDepartment> DepartmentsWithDutyRosterOption(DutyRosterRightOptions option)
        {
            var ownerGroups = UserGroups.Where(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.DutyRoster && (n.OptionsFlag & (int)option) != 0)
                .Select(n => n.OwnerGroupId).ToHashSet();
            return ownerGroups.Count == 0 ? new List<Perso.ts_DataDepartment>()
                : ts_evt.DataCache.GetMasterDataList<Perso.ts_DataDepartment_C, Perso.ts_DataDepartment>().Where(n => ownerGroups.Contains(n.OwnerGroupId)).ToList();
        }

        /// <summary>The departments whose rosters the user may read only from the last week on.</summary>
        public IList<Perso.ts_DataDepartment> DepartmentWithoutReadPastRosterRights => DepartmentsWithDutyRosterOption(DutyRosterRightOptions.WithoutReadPastRoster);
        /// <summary>The departments whose rosters the user may read only where they are released.</summary>
        public IList<Perso.ts_DataDepartment> DepartmentWithoutReleasedRosterRights => DepartmentsWithDutyRosterOption(DutyRosterRightOptions.WithoutReleasedRoster);
        /// <summary>Whether the user may edit the department's roster while a debit plan locks it (dbo may).</summary>
        public bool CanEditLockedShiftDayPlan(Perso.ts_DataDepartment department)
            => IsDbo || (GetUserGroup(department.OwnerGroup, ts_DataPermission.ts_PermissionArea.DutyRoster)?.OptionsFlag & (int)DutyRosterRightOptions.EditLockedShiftDayPlan) > 0;

        /// <summary>Whether the user may write the duty rosters of the owner group.</summary>
        public bool CanWriteRoleScenario(ts_DataOwnerGroup ownerGroup) => RightInGroup(ownerGroup, ts_DataPermission.ts_PermissionArea.Roles) >= GroupRight.Write;
        public bool CanWriteDutyRoster(ts_DataOwnerGroup ownerGroup) => RightInGroup(ownerGroup, ts_DataPermission.ts_PermissionArea.DutyRoster) >= GroupRight.Write;

        public override string ToString() => UserName;
    }
}
