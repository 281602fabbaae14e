/*
 * Reads and writes a person's contact entries, each tied to a communication type, through the
 * Entity Framework context. Reading maps stored rows to DTOs and can pad the list with blank
 * entries for default types the person has no row for. Writing treats the submitted list as the
 * full desired state: it checks write permission against the person's owner group, then deletes,
 * inserts and updates rows before one SaveChangesAsync call.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.ApiServer.Persons.PersonContactData;

public class PersonContactDataDto
{
    /// <summary>
    /// Zero on entries built from default types that have no stored row. The update treats any id
    /// not among the person's stored rows as new.
    /// </summary>
    public int PersonContactDataId { get; set; }
    public CommunicationTypeDto  CommunicationType { get; set; } 
    public int PersonId { get; set; }
    /// <summary>
    /// Order within one communication type; reads sort by the type's Sort first, then by this.
    /// </summary>
    public byte Sort { get; set; }
    public string? DataValue { get; set; }
    public string? Note { get; set; }
    public bool IsSecret { get; set; }
}

public class CommunicationTypeDto
{
    public int CommunicationTypeId { get; set; }
    public string? Name { get; set; }
    public int Sort { get; set; }
    public KomTyp Medium { get; set; }
}

public class PersonContactDataService
{
    private readonly JalbenoContext context;
    private readonly UserPermissions permissions;
    private readonly PersonService personService;

    public PersonContactDataService(JalbenoContext ctx, UserPermissions permissions, PersonService personService)
    {
        context = ctx;
        this.permissions = permissions;
        this.personService = personService;
    }
    
    public async Task<List<PersonContactDataDto>> GetPersonContactDataAsync(int personId, bool includeEmptyDefaultCommunicationTypes)
    {
        var personContactData = await context.PersonContactData.Where(personContactData => personContactData.PersonId == personId)
            .Select(personContactData => new PersonContactDataDto()
            {
                PersonContactDataId = personContactData.PersonContactDataId,
                CommunicationType = new CommunicationTypeDto
                {
                    CommunicationTypeId = personContactData.CommunicationType.CommunicationTypeId,
                    Name = personContactData.CommunicationType.Name,
                    Sort = personContactData.CommunicationType.Sort,
                    Medium = personContactData.CommunicationType.Medium
                },
                PersonId = personId,
                Sort = personContactData.Sort,
                DataValue = personContactData.DataValue,
                Note = personContactData.Note,
                IsSecret = personContactData.IsSecret
            }).ToListAsync();

        if (includeEmptyDefaultCommunicationTypes)
        {
            // The ids of the already loaded entries are passed into this query, so only default
            // types the person has no entry for are fetched. For example, if the person has
            // entries of types 1 and 3 and types 1 and 2 are default, only type 2 gets a blank
            // entry.
            var communicationTypes =
                await context.CommunicationTypes.Where(communicationType =>
                           communicationType.IsDefault && !personContactData.Select(personContactData => personContactData.CommunicationType.CommunicationTypeId).Contains(communicationType.CommunicationTypeId))
                       .ToListAsync();

            foreach (var communicationType in communicationTypes)
            {
                personContactData.Add(new PersonContactDataDto
                {
                    CommunicationType = new CommunicationTypeDto
                    {
                        CommunicationTypeId = communicationType.CommunicationTypeId,
                        Name = communicationType.Name,
                        Sort = communicationType.Sort,
                        Medium = communicationType.Medium
                    },
                    PersonId = personId,
                    Sort = 0,
                    IsSecret = false
                });
            }
        }

        // Sorting happens in memory after the placeholders are added, so they fall into place by
        // their type's Sort.
        return personContactData.OrderBy(personContactData => personContactData.CommunicationType.Sort).ThenBy(personContactData => personContactData.Sort).ToList();
    }
    
    
    public async Task<List<CommunicationTypeDto>> GetCommunicationTypesAsync()
    {
        return await context.CommunicationTypes.Select(communicationType => new CommunicationTypeDto()
        {
            CommunicationTypeId = communicationType.CommunicationTypeId,
            Sort = communicationType.Sort,
            Medium = communicationType.Medium,
            Name = communicationType.Name
        }).OrderBy(communicationType => communicationType.Sort).ToListAsync();
    }

    public async Task UpdatePersonContactData(List<PersonContactDataDto> dtos, int personId)
    {
        // Permission is checked before anything is loaded. A caller without write rights gets a
        // ForbiddenException and no change is made.
        if (!permissions.HasPersonContactDataWritePermission(await personService.GetOwnerGroupIdAsync(personId)))
        {
            throw new ForbiddenException($"Keine Schreibrechte für Person: {personId}", false);
        }

        // Stored rows of this person that the request names. Rows of other persons are never
        // loaded, so their ids count as new below.
        var personContactDataList = await this.context.PersonContactData.Where(personContactData => personId == personContactData.PersonId
                                                                                   && dtos.Select(v => v.PersonContactDataId).Contains(personContactData.PersonContactDataId)).ToListAsync();

        // Rows of this person that are absent from the request are scheduled for deletion; an
        // empty list deletes all of them.
        var removedContactData = await context.PersonContactData.Where(personContactData => personId == personContactData.PersonId 
                                                                          && !dtos.Select(v => v.PersonContactDataId).Contains(personContactData.PersonContactDataId)).ToListAsync();
        context.RemoveRange(removedContactData);
        
        foreach (var dto in dtos)
        {
            var personContactData = personContactDataList.FirstOrDefault(personContactData =>
                personContactData.PersonContactDataId == dto.PersonContactDataId);
            
            // With no matching stored row, the entry is inserted under personId whatever its
            // DataValue, since the empty-value check below covers stored rows only.
            if (personContactData == null)
            {
                this.context.Add(new Data.Models.PersonContactData()
                {
                    PersonId = personId,
                    CommunicationTypeId = dto.CommunicationType.CommunicationTypeId,
                    Sort = dto.Sort,
                    DataValue = dto.DataValue,
                    Note = dto.Note,
                    IsSecret = dto.IsSecret
                });
            }
            else if (string.IsNullOrEmpty(dto.DataValue))
            {
                // Dropping the row from the list keeps the later UpdateRange from marking it
                // modified again, which would cancel the delete.
                personContactDataList.Remove(personContactData);
                this.context.Remove(personContactData);
            }
            else
            {
                personContactData.Sort = dto.Sort;
                personContactData.DataValue = dto.DataValue;
                personContactData.Note = dto.Note;
                personContactData.IsSecret = dto.IsSecret;
                personContactData.CommunicationTypeId = dto.CommunicationType.CommunicationTypeId;
            }
        }
        // Marks every remaining matched row as modified, so all of them are written even if
        // unchanged. SaveChangesAsync then applies the inserts, deletes and updates together.
        this.context.UpdateRange(personContactDataList);
        await this.context.SaveChangesAsync();
    }
}
