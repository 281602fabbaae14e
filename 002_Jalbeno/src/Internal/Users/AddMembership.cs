/*
 * Body for the add-group-membership endpoint: which user joins which group.
 */
namespace Jalbeno.Internal.Users;

public class AddMembership
{
	public int UserId { get; set; }

	public int GroupId { get; set; }
}
