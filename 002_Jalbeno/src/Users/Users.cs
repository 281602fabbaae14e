/*
 * Defines plain request shapes for user operations: adding or removing a user from a group,
 * creating a user, setting an initial password with a token, and fetching initial values by person
 * id. Further shapes delete or fetch a user by user id.
 */
#nullable enable

namespace Jalbeno.Users
{
    public class AddMembership
    {
        public int UserId { get; set; }
        public int GroupId { get; set; }
    }

    public class RemoveMembership
    {
        public int UserId { get; set; }
        public int GroupId { get; set; }
    }

    public class CreateUser
    {
        public string? Name { get; set; }
        public string? Email { get; set; }
        public int PersonId { get; set; }
        /// <summary>
        /// An omitted PersonId or PrimaryOwnerGroupId arrives as 0, while GroupId and InactiveDate
        /// stay null when not supplied.
        /// </summary>
        public int PrimaryOwnerGroupId { get; set; }
        public int? GroupId { get; set; }
        public DateOnly? InactiveDate { get; set; }
    }

    public class SetInitialPasswordRequest
    {
        public string? Token { get; set; }
        public string? Password { get; set; }
    }

    public record GetInitialValuesRequest(int PersonId);

    public class DeleteUserRequest
    {
        public int UserId { get; set; }
    }

    public record GetUser(int UserId);
}
