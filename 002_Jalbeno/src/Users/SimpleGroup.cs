/*
 * Lightweight group reference carrying only its id and name.
 */
namespace Jalbeno.Users;

public class SimpleGroup
{
	public int GroupId { get; set; }

	public string? GroupName { get; set; }
}
