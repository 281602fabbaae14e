/*
 * Maps a membership row linking a member to a group and resolves either end to a user object when
 * it is asked for.
 */
using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>A user's membership in an application user group (table UserGroupMembers).</summary>
    [ts_Table("UserGroupMemberId", "UserGroupMembers", "UserGroupMember")]
    public class ts_DataUserGroupMember : ts_DataBase
    {
        public int UserGroupMemberId => Get<int>("UserGroupMemberId");
        public int UserGroupId { get => Get<int>("UserGroupId"); set => Set("UserGroupId", value); }
        public int UserId { get => Get<int>("UserId"); set => Set("UserId", value); }

        /// <summary>The group (a Users row of group type).</summary>
        public ts_DataUser UserGroup
        {
            // Each read runs a new query by the id, on the row's connection or else the global
            // one. The result is not kept, and FirstOrDefault gives null when no user has that id.
            get => new ts_DataUser_C(Connection ?? Global.ts_evt.aktConnection, UserGroupId).FirstOrDefault();
            // Only the id is stored, so a null value fails on value.UserID.
            set => UserGroupId = value.UserID;
        }

        /// <summary>The member.</summary>
        public ts_DataUser User
        {
            get => new ts_DataUser_C(Connection ?? Global.ts_evt.aktConnection, UserId).FirstOrDefault();
            set => UserId = value.UserID;
        }

        public override string ToString() => $"{UserId} in {UserGroupId}";
    }
}
