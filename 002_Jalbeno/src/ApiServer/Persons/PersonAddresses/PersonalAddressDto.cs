/*
 * Carries one person address, with its country, between the API and the entity model, without
 * exposing the entity to callers. The entity constructor copies scalar fields, builds a separate
 * CountryDto and works out whether deleting is allowed. The service uses it both for results and
 * as the request body for create and update.
 */
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Persons.PersonAddresses;

public class PersonAddressDto
{
    /// <summary>
    /// Lets the DTO be built empty and then filled property by property, as when it is read from a
    /// request body.
    /// </summary>
    public PersonAddressDto()
    {
    }

    public PersonAddressDto(PersonAddress address)
    {
        AddressId = address.AddressId;
        PersonId = address.PersonId;
        Street = address.Street;
        PostCode = address.PostCode;
        City = address.City;
        Co = address.Co;
        Sort = address.Sort;
        Name = address.Name;
        Note = address.Note;
        IsSecret = address.IsSecret;
        IsTaxDomicile = address.IsTaxDomicile;
        IsHomeAddress = address.IsHomeAddress;
        // A new CountryDto is built only when the entity's Country is set, so an address without a
        // country yields Country null.
        Country = address.Country == null ? null : new CountryDto
        {
            CountryId    = address.Country.CountryId,
            Code         = address.Country.Code,
            Name         = address.Country.Name,
            NameEn       = address.Country.NameEn,
            TwoLetterCode = address.Country.TwoLetterCode,
            Nationality  = address.Country.Nationality
        };
        // AllowDelete is true only when the address has no entries in CashCommands.
        AllowDelete = !address.CashCommands.Any();
    }

    public int          AddressId     { get; set; }
    public int          PersonId      { get; set; }
    public string?      Street        { get; set; }
    public string?      PostCode      { get; set; }
    public string?      City          { get; set; }
    public string?      Co            { get; set; }
    public byte         Sort          { get; set; }
    public string?      Name          { get; set; }
    public string?      Note          { get; set; }
    public bool         IsSecret      { get; set; }
    public bool         IsTaxDomicile { get; set; }
    public bool         IsHomeAddress { get; set; }
    public CountryDto?  Country       { get; set; }
    public bool         AllowDelete   { get; set; }
}

/// <summary>
/// Flat copy of a country's fields as nested in PersonAddressDto. On create and update, only
/// CountryId is read.
/// </summary>
public class CountryDto
{
    public int    CountryId    { get; set; }
    public string Code         { get; set; }
    public string Name         { get; set; }
    public string NameEn       { get; set; }
    public string TwoLetterCode{ get; set; }
    public string Nationality  { get; set; }
}
