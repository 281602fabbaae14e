using System.ComponentModel.DataAnnotations;
using Jalbeno.Api.Pagination;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.ApiServer.Persons;

/// <summary>
/// Represents a data transfer object for a person.
/// </summary>
public class PersonDto
{
    /// <summary>
    /// Represents the unique identifier of a person.
    /// </summary>
    public int PersonId { get; set; }

    /// <summary>
    /// Represents the first name of a person.
    /// </summary>
    public string FirstName { get; set; }

    /// <summary>
    /// Represents the last name of a person.
    /// </summary>
    public string LastName { get; set; }

    /// <summary>
    /// Represents the first name used for civil purposes.
    /// </summary>
    public string? CivilFirstName { get; set; }

    /// <summary>
    /// Represents the civil name of a person.
    /// </summary>
    public string? CivilName { get; set; }

    /// <summary>
    /// Represents the key name of a person.
    /// </summary>
    public string? KeyName { get; set; }

    /// <summary>
    /// Represents keywords associated with a person.
    /// </summary>
    public string? KeyWords { get; set; }

    /// <summary>
    /// Represents the function or role of a person.
    /// </summary>
    public string? Function { get; set; }

    /// <summary>
    /// Represents the category of a person.
    /// </summary>
    public List<string>? Categories { get; set; }

    /// <summary>
    /// Represents the department a person belongs to.
    /// </summary>
    public List<string>? Departments { get; set; }

    /// <summary>
    /// Represents the academic title of a person.
    /// </summary>
    public string AcademicTitle { get; set; }

    /// <summary>
    /// Represents the salutation of a person.
    /// </summary>
    public SalutationDto? Salutation { get; set; }

    /// <summary>
    /// Represents the street name of a person's address.
    /// </summary>
    public string? Street { get; set; }

    /// <summary>
    /// Represents the postal code of a person's address.
    /// </summary>
    public string? PostalCode { get; set; }

    /// <summary>
    /// Represents the city name of a person's address.
    /// </summary>
    public string? City { get; set; }

    /// <summary>
    /// Represents the country name of a person's address.
    /// </summary>
    public string? Country { get; set; }
    
    /// <summary>
    /// Represents the contact data of a person.
    /// </summary>
    public List<ComValue>? ContactData { get; set; }

    /// <summary>
    /// Represents the personnel number of a person.
    /// </summary>
    public string? PersonnelNo { get; set; }
}

/// <summary>
/// Represents a data transfer object for a salutation.
/// </summary>
public class SalutationDto
{
    /// <summary>
    /// Represents the name of a salutation.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Represents the type of a salutation.
    /// </summary>
    public SalutationType SalutationType { get; set; }
}

/// <summary>
/// Represents a request for a paginated list of person DTOs.
/// </summary>
public class PaginatedPersonDtoListRequest : PaginatedListRequest
{
    /// <summary>
    /// Represents a string used for searching.
    /// </summary>
    [StringLength(50)]
    public string? SearchString { get; set; }
}

/// <summary>
/// Represents a value attached to a communication address.
/// </summary>
public record ComValue(int TypeId, string Value);
