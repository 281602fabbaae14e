/*
 * Flattens a person's contact entry to its communication type name and raw value, for use by
 * PersonDto.
 */
namespace Jalbeno.Users;

public class ContactDataDto
{
	public string? CommunicationType { get; set; }

	public string? Value { get; set; }

	public static ContactDataDto MapContactData(Data.Models.PersonContactData contactData)
	{
		return new ContactDataDto()
		{
			CommunicationType = contactData.CommunicationType.Name,
			Value = contactData.DataValue,
		};
	}
}
