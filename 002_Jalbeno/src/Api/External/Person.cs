/*
 * Holds a person's naming, contract, trait, qualification and contact data as mutable properties,
 * while identity rests on PersonId alone. Equals, GetHashCode and both operators all lead back to
 * that one key. Two instances with the same id therefore compare equal and hash alike even when
 * every other property differs, so hash-based sets and dictionaries treat them as one person.
 */
using System;

namespace Jalbeno.Api.External;

public class Person : IEquatable<Person>
{
    public int PersonId { get; set; }
    public string? FirstName { get; set; }
    public string LastName { get; set; }
    public string? SearchName { get; set; }
    public string? CivilFirstName { get; set; }
    public string? CivilLastName { get; set; }
    public string? AcademicTitle { get; set; }
    public string? Gender { get; set; }
    public ContactCategory[] ContactCategories { get; set; }
    public string? PersonnelNumber { get; set; }
    public OwnerGroup? Owner { get; set; }
    public FileAttachment? ProfilePicture { get; set; }
    public PersonContract[] Contracts { get; set; }
    public PersonTrait[] Traits { get; set; }
    public PersonFields[] PersonFields { get; set; }
    public Qualification[] Qualifications { get; set; }
    public PersonContactData[] ContactData { get; set; }

    public bool Equals(Person? other)
    {
        // Check whether the compared object is null.
        if (other is null)
            return false;

        // Check whether the compared object references the same data.
        if (object.ReferenceEquals(this, other))
            return true;

        // Only the id is compared: two instances with PersonId 5 but different LastName values are
        // equal.
        return this.PersonId == other.PersonId;
    }

    public override bool Equals(object? obj) => Equals(obj as Person);

    public override int GetHashCode()
    {
        // Returning the id keeps hashing consistent with Equals, because equal persons always
        // share one id.
        return this.PersonId;
    }
    /// <summary>
    /// object.Equals returns true when both sides are null, false when exactly one is, and
    /// otherwise calls the virtual Equals above.
    /// </summary>
    public static bool operator ==(Person? left, Person? right) => object.Equals(left, right);

    public static bool operator !=(Person? left, Person? right) => !object.Equals(left, right);
}
