/*
 * Body for the remove-role-membership endpoint, matched on user and group ids.
 */
namespace Jalbeno.Internal.Users;

public class RemoveMembership
{
	public int UserId { get; set; }

	public int GroupId { get; set; }
}
