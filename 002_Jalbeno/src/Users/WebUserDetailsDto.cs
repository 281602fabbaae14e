/*
 * Extends the basic user DTO with person, primary email, group memberships, licenses and account
 * state, all filled from a User entity by MapUser.
 */
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Users;

public class WebUserDetailsDto : WebUserDto
{
	public PersonDto? Person { get; set; }

	public PersonContactData? PrimaryEmail { get; set; }

	public int? GroupId { get; set; }

	public ICollection<UserGroupMember> UserGroupMemberUserGroups { get; set; } =
		new List<UserGroupMember>();

	public List<SimpleLicense> UserLicenses { get; set; }

	public DateOnly? InactiveDate { get; set; } = null!;

	public UserType UserType { get; set; }

	public bool IsIntegratedSecurity { get; set; }

	/// <summary>
	/// FirstName, LastName and GroupId are not set here and keep their defaults. UserName comes
	/// from user.Name, and the membership collection is the entity's own collection, not a copy.
	/// </summary>
	public static WebUserDetailsDto MapUser(User user)
	{
		return new WebUserDetailsDto()
		{
			IsInactive = user.IsInactive,
			UserId = user.UserId,
			Person = PersonDto.MapPerson(user.Person),
			PersonId = user.PersonId,
			UserName = user.Name,
			UserGroupMemberUserGroups = user.UserGroupMemberUsers,
			UserLicenses = user
				.UserLicenses.Select(v => new SimpleLicense()
				{
					Product = v.Product,
					LicenseType = v.LicenseType,
				})
				.ToList(),
			PrimaryEmail = user.Person?.GetPrimaryEmail(),
			InactiveDate = user.InactiveDate,
			UserType = user.UserType,
			IsIntegratedSecurity = user.IsIntegratedSecurity,
		};
	}
}
