/*
 * Shapes the relation tree returned for a person: a list of relation entries plus whether the
 * person is a company.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Persons.PersonRelations;

public class PersonRelationsDto
{
    public List<PersonRelationDto> PersonRelations { get; set; }
    public bool IsCompany { get; set; }
}

public class PersonRelationDto
{
    public int PersonId { get; set; }
    public string PersonName { get; set; }
    public PersonRelationType RelationType { get; set; }
    public bool IsParent { get; set; }
    public string ContactArea { get; set; }
    /// <summary>
    /// Filled for entries expanded downward; null on entries built for the person's parents.
    /// </summary>
    public List<PersonRelationDto> ContactPersons { get; set; }
}
