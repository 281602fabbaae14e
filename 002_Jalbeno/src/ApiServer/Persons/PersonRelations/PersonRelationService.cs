/*
 * Builds a person's relation tree from the database. GetByPersonIdAsync loads the person and
 * fetches active relations where the person is parent, and also where it is child unless it is a
 * company and customers are excluded. Relations to children recurse downward through the
 * children's own relations, while relations to parents become flat entries. A path set of ids on
 * the current chain stops the recursion from cycling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Persons.PersonRelations;

public class PersonRelationService
{
    private JalbenoContext _context;

    public PersonRelationService(JalbenoContext ctx)
    {
        this._context = ctx;
    }

    public async Task<PersonRelationsDto> GetByPersonIdAsync(int personId, bool includeCustomers)
    {
        // FirstAsync throws if no person has the id; Salutation is loaded for the company check.
        var xPerson = await _context.Persons.Include(v => v.Salutation).FirstAsync(v => v.PersonId == personId);
        bool isCompany = xPerson.Salutation.SalutationType == SalutationType.Company;

        // Child-side relations are fetched for non-companies always, and for companies only when
        // includeCustomers is set.
        List<PersonRelation> xPersonRelations = await GetPersonRelationsAsync(personId, includeCustomers || !isCompany);

        List<PersonRelationDto> personRelationDtos = new List<PersonRelationDto>();

        foreach (var pr in xPersonRelations)
        {
            // The person is the parent here, so the child is shown with its own contact persons
            // expanded.
            if (pr.PersonId == personId)
            {
                personRelationDtos.Add(await MapPersonRelationToDtoAsync(pr, true));
            }
            else
            {
                // The person is the child here, so the parent is shown as a flat entry.
                personRelationDtos.Add(MapChildPersonRelationToDto(pr));
            }
        }

        return new PersonRelationsDto
        {
            PersonRelations = personRelationDtos,
            IsCompany = isCompany
        };
    }

    /// <summary>
    /// Returns relations still active by server local date, meaning no end date or one on or after
    /// today, where personId is the parent or, if requested, the child; both sides come with
    /// contact data and categories, ordered by Sort.
    /// </summary>
    private async Task<List<PersonRelation>> GetPersonRelationsAsync(int personId, bool inludeChildPerson) =>
            await _context.PersonRelations
                               .Include(pr => pr.ChildPerson)
                               .ThenInclude(cp => cp.PersonContactData)
                               .ThenInclude(pcd => pcd.CommunicationType)
                               .Include(pr => pr.ChildPerson.PersonInCategories)
                               .ThenInclude(pic => pic.PersonCategory)

                               .Include(pr => pr.Person)
                               .ThenInclude(p => p.PersonContactData)
                               .ThenInclude(pcd => pcd.CommunicationType)

                               .Include(pr => pr.ContactPersonConnection)

                               .Include(pr => pr.Person.PersonInCategories)
                               .ThenInclude(pic => pic.PersonCategory)

                               .Where(pr => !pr.EndDate.HasValue || pr.EndDate >= DateOnly.FromDateTime(DateTime.Now))
                               .Where(pr => pr.PersonId == personId || (inludeChildPerson && pr.ChildPersonId == personId))
                               .AsSplitQuery() // Cartesian explosion
                               .AsNoTracking()
                               .OrderBy(pr => pr.Sort)
                               .ToListAsync();

    private static PersonRelationDto MapChildPersonRelationToDto(PersonRelation pr)
    {
        return new PersonRelationDto
        {
            PersonId = pr.PersonId,
            PersonName = pr.Person.FullName,
            RelationType = pr.TypeOfRelation,
            ContactArea = pr.Person.PersonInCategories.FirstOrDefault()?.PersonCategory.Name,
            IsParent = true
        };
    }

    private async Task<PersonRelationDto> MapPersonRelationToDtoAsync(PersonRelation pr, bool isContactPerson)
    {
        return await MapPersonRelationToDtoAsync(pr, isContactPerson, new HashSet<int> { pr.PersonId, pr.ChildPersonId });
    }

    /// <summary>
    /// Each expanded level issues one query for the child's own relations. path holds the ids on
    /// the current chain; a child already on it is still listed but not expanded, so A to B to C to
    /// A ends with A as a leaf with an empty contact list.
    /// </summary>
    private async Task<PersonRelationDto> MapPersonRelationToDtoAsync(PersonRelation pr, bool isContactPerson, HashSet<int> path)
    {
        List<PersonRelationDto> contactPersons = new List<PersonRelationDto>();

        if (isContactPerson)
        {
            var xPersonRelations = await GetPersonRelationsAsync(pr.ChildPersonId, false);
            foreach (var xPersonRelation in xPersonRelations)
            {
                bool isNew = path.Add(xPersonRelation.ChildPersonId);
                contactPersons.Add(await MapPersonRelationToDtoAsync(xPersonRelation, isNew, path));
                // Removing the id after its branch lets the same person be expanded again under a
                // different branch.
                if (isNew)
                {
                    path.Remove(xPersonRelation.ChildPersonId);
                }
            }
        }

        return new PersonRelationDto
        {
            PersonId = pr.ChildPersonId,
            PersonName = pr.ChildPerson.FullName,
            RelationType = pr.TypeOfRelation,
            ContactArea = pr.ChildPerson.PersonInCategories.FirstOrDefault()?.PersonCategory.Name,
            ContactPersons = contactPersons
        };
    }
}
