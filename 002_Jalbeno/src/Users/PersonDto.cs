/*
 * Maps a person, with their contracts and contact data, into nested DTOs, handing each item to
 * ContractDto.MapContract or ContactDataDto.MapContactData.
 */
using Jalbeno.DataClasses.Security;
using Jalbeno.Users;

namespace Jalbeno.Users;

public class PersonDto
{
	public int PersonId { get; set; }

	public string? FullName { get; set; }

	public List<ContractDto> Contracts { get; set; }

	public List<ContactDataDto> ContactData { get; set; }

	public static PersonDto MapPerson(Data.Models.Person person)
	{
		// A null person maps to null, so a user without a person gets a null Person in
		// WebUserDetailsDto.
		if (person == null)
		{
			return null;
		}
		return new PersonDto()
		{
			FullName = person.FullName,
			PersonId = person.PersonId,
			Contracts = person.Contracts.Select(v => ContractDto.MapContract(v)).ToList(),
			ContactData = person
				.PersonContactData.Select(v => ContactDataDto.MapContactData(v))
				.ToList(),
		};
	}
}
