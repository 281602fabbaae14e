/*
 * Basic user fields that WebUserDetailsDto extends with person and license details.
 */
using Jalbeno.Data.Models;

namespace Jalbeno.Users;

public class WebUserDto
{
	public int UserId { get; set; }
	public string? UserName { get; set; }
	public int? PersonId { get; set; }
	public string? FirstName { get; set; }
	public string? LastName { get; set; }
	public bool IsInactive { get; set; }
}
