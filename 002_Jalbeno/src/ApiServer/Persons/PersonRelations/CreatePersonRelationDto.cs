using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Persons.PersonRelations;

/// <summary>
/// Represents a data transfer object for creating a person relation.
/// </summary>
public class CreatePersonRelationDto
{
    /// <summary>
    /// Represents the person ID of the person to which this person relation belongs.
    /// </summary>
    public int PersonId { get; set; }

    /// <summary>
    /// Represents the sort order of the person relation.
    /// </summary>
    public short Sort { get; set; }

    /// <summary>
    /// Represents the type of relation.
    /// </summary>
    public PersonRelationType TypeOfRelation { get; set; }

    /// <summary>
    /// Represents the ID of the child person in the person relation.
    /// </summary>
    public int ChildPersonId { get; set; }

    /// <summary>
    /// Represents the function name of the person relation.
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

    /// <summary>
    /// Creates the person relation, swapping parent and child where the relation type points the other way.
    /// </summary>
    public PersonRelation CreatePersonRelation(bool personIsCompany)
    {
        // The parameter decides the swap, not the PersonIsCompany property. The swap happens for a
        // non-company with Employee or a company with Employer. For example, PersonId 5,
        // ChildPersonId 9, Employee and false store PersonId 9 and ChildPersonId 5. All other
        // combinations keep the given direction.
        var swapPersons = (!personIsCompany && TypeOfRelation == PersonRelationType.Employee)
                          || (personIsCompany && TypeOfRelation == PersonRelationType.Employer);

        // TypeOfRelation is copied unchanged even when the two persons are swapped.
        return new PersonRelation
        {
            PersonId = swapPersons ? ChildPersonId : PersonId,
            Sort = Sort,
            TypeOfRelation = TypeOfRelation,
            ChildPersonId = swapPersons ? PersonId : ChildPersonId,
            FunctionName = FunctionName,
            StartDate = StartDate,
            EndDate = EndDate
        };
    }
}
