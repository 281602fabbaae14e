/*
 * Reads and writes a person's contact data through JalbenoContext and checks access with the
 * permissions PersonService reports for that person. Reading builds a CommunicationValue list from
 * the stored rows, hiding secret ones without the Secret flag. It adds a placeholder for each
 * default communication type that has no row and sorts the result by Sort. Writing takes such a
 * list back: existing rows are updated, or deleted when the value is blank, and non-blank
 * placeholders are inserted. All changes are saved in one SaveChangesAsync at the end.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Persons.ContactData;


public class ContactDataService
{
    private readonly JalbenoContext _context;

    private readonly PersonService _personSvc;

    public ContactDataService(JalbenoContext ctx, PersonService personSvc)
    {
        _context = ctx;
        _personSvc = personSvc;
    }

    public async Task<IEnumerable<CommunicationType>> GetCommunicationTypesAsync()
    {
        return await _context.CommunicationTypes.ToListAsync();
    }

    public static Data.Models.PersonContactData GetInitialAddData(int personId)
    {
        return new Data.Models.PersonContactData
        {
            PersonId = personId,
            Sort = 99,
            DataValue = null,
            Note = null,
            IsSecret = false,
            CommunicationTypeId = 0,
        };
    }

    /// <summary>
    /// Throws ForbiddenException when no permission entry carries the needed flag, including when
    /// the list is empty. Write needs ModifyAll; Read accepts ModifyAll or ReadAll.
    /// </summary>
    public void CheckPermissions(int personId, UserPermissions.PermissionType type)
    {
        var permissions = _personSvc.GetContactDataPermissions(personId);
        if (type == UserPermissions.PermissionType.Write)
        {
            if (!permissions.Any(v => v.IsFlaggedWith(ContactDataPermission.ModifyAll)))
                throw new ForbiddenException();
        }
        else if (type == UserPermissions.PermissionType.Read)
        {
            if (!permissions.Any(v => v.IsFlaggedWith(ContactDataPermission.ModifyAll) || v.IsFlaggedWith(ContactDataPermission.ReadAll)))
                throw new ForbiddenException();
        }
    }

    /// <summary>
    /// True as soon as any permission entry for the person carries the Secret flag.
    /// </summary>
    public bool CanReadSercret(int personId)
    {
        var permissions = _personSvc.GetContactDataPermissions(personId);
        if (permissions.Any(v => v.IsFlaggedWith(ContactDataPermission.Secret)))
            return true;
        return false;
    }

    public async Task<CommunicationValuesDto?> GetCommunicationValues(int personId)
    {
        var person = await _context.Persons.Include(p => p.PersonContactData).ThenInclude(c => c.CommunicationType).FirstOrDefaultAsync(p => p.PersonId == personId);
        if (person == null)
            return null;

        person.GetPrimaryEmail();

        // The secret rows are filtered out of the loaded collection before mapping, so they never
        // reach the result.
        if (!CanReadSercret(personId))
        {
            person.PersonContactData = person.PersonContactData.Where(v => !v.IsSecret).ToList();
        }

        var contactData = person.PersonContactData.Select(data => new CommunicationValue(data, person)).ToList();

        // A placeholder is added only for default types with no remaining row. Example: a person
        // with one email row and default types Email and Phone gets the email row plus a Phone
        // placeholder with Exists false. A default type whose only row was hidden as secret also
        // gets a placeholder.
        foreach (var communicationType in await _context.CommunicationTypes.ToListAsync())
        {
            if (communicationType.IsDefault)
            {
                if (!contactData.Any(data => data.CommunicationTypeId == communicationType.CommunicationTypeId))
                {
                    contactData.Add(new CommunicationValue(communicationType, personId));
                }
            }

        }

        // Stored rows sort by their own Sort and placeholders by their type's Sort.
        return new CommunicationValuesDto { CommunicationValues = contactData.OrderBy(data => data.Sort).ToList() };
    }

    public async Task UpdateCommunicationValues(List<CommunicationValue> request)
    {
        foreach (var communicationValue in request)
        {
            if (communicationValue.Exists)
            {
                var data = await _context.PersonContactData.FirstOrDefaultAsync(data => data.PersonContactDataId == communicationValue.Id);
                // Access is checked against the person that owns the stored row, not the PersonId
                // sent in the value.
                CheckPermissions(data.PersonId, UserPermissions.PermissionType.Write);
                // A blank or whitespace-only value deletes the row; otherwise only DataValue and
                // Note change, and the type and Sort stay as stored.
                if (string.IsNullOrWhiteSpace(communicationValue.DataValue))
                {
                    _context.PersonContactData.Remove(data);
                }
                else
                {
                    data.DataValue = communicationValue.DataValue;
                    data.Note = communicationValue.Note;
                }
            }
            else
            {
                // Placeholders left blank are skipped, so no empty rows are created.
                if (!string.IsNullOrWhiteSpace(communicationValue.DataValue))
                {
                    CheckPermissions(communicationValue.PersonId, UserPermissions.PermissionType.Write);
                    // New rows always start with Sort 0 and IsSecret false, whatever the incoming
                    // value carries.
                    _context.PersonContactData.Add(new Data.Models.PersonContactData
                    {
                        CommunicationTypeId = communicationValue.CommunicationTypeId,
                        PersonId = communicationValue.PersonId,
                        Sort = 0,
                        DataValue = communicationValue.DataValue,
                        Note = communicationValue.Note,
                        IsSecret = false,
                    });
                }
            }
        }

        // A ForbiddenException for any item ends the loop before this line, so none of that
        // batch's changes are saved here.
        await _context.SaveChangesAsync();
    }

    /// <summary>
    /// Reads pcd.CommunicationType, so the rows must be loaded with that navigation, as
    /// GetByPersonIdAsync does with Include.
    /// </summary>
    private static List<ContactDataDto> GetContactDataList(List<Data.Models.PersonContactData> contactData)
    {
        return contactData.Select(pcd => new ContactDataDto
        {
            KomTyp = pcd.CommunicationType.Medium,
            Name = pcd.CommunicationType.Name,
            IsSecret = pcd.IsSecret,
            Value = pcd.DataValue,
            Note = pcd.Note,
        }).ToList();
    }

    public async Task<List<ContactDataDto>> GetByPersonIdAsync(int personId)
    {
        var contactData = await _context.PersonContactData.Include(v => v.CommunicationType).Where(v => v.PersonId == personId).ToListAsync();
        // Secret rows are removed in memory after loading, using the same Secret flag check as
        // GetCommunicationValues.
        if (!CanReadSercret(personId))
        {
            contactData = contactData.Where(v => !v.IsSecret).ToList();
        }
        return GetContactDataList(contactData);
    }
}
