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
        /// <summary>A Windows account (domain\name).</summary>
        public bool IsWindowsUser => UserName?.Contains('\\') == true;
        /// <summary>The account name without domain and without the group mark '#'.</summary>
        public string PureUsername => UserName?.Substring(UserName.LastIndexOf('\\') + 1).TrimStart('#');
        public string FullUserName => PersObject == null ? PureUsername : $"{PersObject.FullName} ({PureUsername})";

        public ts_DataPerson PersObject => PersonId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId.Value);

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

        public override string ToString() => UserName;
    }
}
