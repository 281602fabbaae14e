using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Persons.PersonRelations;

/// <summary>
/// Represents a data transfer object for updating a person relation.
/// </summary>
public class UpdatePersonRelationDto
{
    /// <summary>
    /// Represents the unique identifier of a person relation.
    /// </summary>
    public int PersonRelationId { get; set; }

    /// <summary>
    /// Represents the person ID of the person to which this person relation belongs.
    /// </summary>
    public int PersonId { get; set; }

    /// <summary>
    /// Represents the sort order of person relations.
    /// </summary>
    public short Sort { get; set; }

    /// <summary>
    /// Represents the type of relation.
    /// </summary>
    public PersonRelationType TypeOfRelation { get; set; }

    /// <summary>
    /// Represents the name of the function associated with a person.
    /// </summary>
    public string? FunctionName { get; set; }

    /// <summary>
    /// Represents the start date of the person relation.
    /// </summary>
    public DateOnly? StartDate { get; set; }

    /// <summary>
    /// Represents the end date of a person relation.
    /// </summary>
    public DateOnly? EndDate { get; set; }
    
    /// <summary>
    /// Indicates if person is a company.
    /// </summary>
    public bool PersonIsCompany { get; set; }
}
