/*
 * Builds a small person record with an abbreviated display name; the entity overloads pass their
 * fields to the string overload, which derives the abbreviation.
 */
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.ApiServer.Persons;

public record SimplePersonWithNames(int PersonId, string FirstName, string LastName, string NameAbbreviated,
    string KeyName)
{
    public static SimplePersonWithNames From(int personId, string firstName, string firstNameCode, string lastName,
        string keyName)
    {
        // The code gets a period and a space, or just a space if it already ends in a period: "A"
        // and "Baker" give "A. Baker", "A." also gives "A. Baker", and an empty or null code gives
        // "Baker".
        var nameAbbreviated = (string.IsNullOrEmpty(firstNameCode) ? string.Empty : (firstNameCode + (firstNameCode.EndsWith(".") ? " " : ". "))) + lastName;
        return new SimplePersonWithNames(personId, firstName, lastName, nameAbbreviated, keyName);
    }

    public static SimplePersonWithNames From(ts_DataPerson person) =>
        From(person.PersonId, person.FirstName, person.FirstNameCode, person.LastName, person.KeyName);

    public static SimplePersonWithNames From(Person person) =>
        From(person.PersonId, person.FirstName, person.FirstNameCode, person.LastName, person.KeyName);
}
