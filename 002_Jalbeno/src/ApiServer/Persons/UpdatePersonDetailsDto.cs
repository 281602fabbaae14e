namespace Jalbeno.ApiServer.Persons;

/// <summary>
/// Represents a data transfer object for updating person details.
/// </summary>
public class UpdatePersonDetailsDto
{
    /// <summary>
    /// Represents the unique identifier of a person.
    /// </summary>
    public int PersonId { get; set; }

    /// <summary>
    /// Represents a list of category identifiers.
    /// </summary>
    public List<int> CategoryIds { get; set; }

    /// <summary>
    /// Represents the name of a function.
    /// </summary>
    public string? FunctionName { get; set; }

    /// <summary>
    /// Represents the salutation ID of a person.
    /// </summary>
    public int SalutationId { get; set; }

    /// <summary>
    /// Represents the academic title of a person.
    /// </summary>
    public string? AcademicTitle { get; set; }

    /// <summary>
    /// Represents the first name of a person.
    /// </summary>
    public string FirstName { get; set; }

    /// <summary>
    /// Represents the last name of a person.
    /// </summary>
    public string LastName { get; set; }

    /// <summary>
    /// Represents the civil first name of a person.
    /// </summary>
    public string? CivilFirstName { get; set; }

    /// <summary>
    /// Represents the last name of a person as per their civil documents.
    /// </summary>
    public string? CivilLastName { get; set; }

    /// <summary>
    /// Represents the name of the company.
    /// </summary>
    public string? CompanyName { get; set; }

    /// <summary>
    /// Represents the code for the first name of a person.
    /// </summary>
    public string? FirstNameCode { get; set; }

    /// <summary>
    /// Represents the key name of a person.
    /// </summary>
    public string KeyName { get; set; }

    /// <summary>
    /// Represents a list of keywords.
    /// </summary>
    public List<string> KeyWords { get; set; }
    
    /// <summary>
    /// Represents the personnel number of a person.
    /// </summary>
    public string? PersonnelNo { get; set; } = null;
}
