/*
 * Pairs a user's id, name and optional person id with that user's license and managed-group lists.
 */
using Jalbeno.Data.Models;

public class UserWithLicensesDto
{
    public int UserId { get; set; }
    public string? UserName { get; set; }
    public List<UserLicense> UserLicenses { get; set; }
    public List<UserManagedGroup> UserManagedGroups { get; set; }
    public int? PersonId { get; set; }
}
