/*
 * A user filter where each property that is set adds one WHERE condition in Apply and each null
 * property adds nothing, so with no properties set it selects every user.
 */
namespace Jalbeno.DataClasses.Security
{
    /// <summary>Selects users by name, the groups of a user or the members of a group.</summary>
    public class UserFilter : ts_DataFilter
    {
        public string UserName { get; set; }
        public int? GroupsOfUserId { get; set; }
        public int? MembersOfGroupId { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            // Case is ignored by lowering both sides, and the name is passed as a query parameter.
            if (UserName != null) q.Where($"LOWER({q.C("UserName")}) = LOWER({q.P(UserName)})");
            // Keeps users whose id appears as a group id in the given user's UserGroupMembers
            // rows, which means the groups that user belongs to.
            if (GroupsOfUserId != null)
                q.Where($"{q.C("UserId")} IN (SELECT {q.C("UserGroupId", "UserGroupMembers")} FROM {q.T("UserGroupMembers")} WHERE {q.C("UserId", "UserGroupMembers")} = {q.P(GroupsOfUserId)})");
            // The reverse lookup: keeps users listed in UserGroupMembers under the given group id.
            if (MembersOfGroupId != null)
                q.Where($"{q.C("UserId")} IN (SELECT {q.C("UserId", "UserGroupMembers")} FROM {q.T("UserGroupMembers")} WHERE {q.C("UserGroupId", "UserGroupMembers")} = {q.P(MembersOfGroupId)})");
        }
    }
}
