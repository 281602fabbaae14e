/*
 * Reads and changes a person's addresses, gating each operation on permissions tied to the owning
 * person's group. The owner group comes either from an existing address row (via the private
 * lookup) or from PersonService for a person id. Read and write rights are checked first, and
 * secret-address rights then decide whether secret rows may be seen or touched. Single-address
 * reads throw ForbiddenException when access is denied. The per-person list reads return an empty
 * list instead. Writes are persisted through the shared JalbenoContext with SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.ApiServer.Persons.PersonAddresses;

public class PersonAddressService
{
    private JalbenoContext  _ctx;
    private UserPermissions  _permissions;
    private PersonService    _personService;

    public PersonAddressService(JalbenoContext ctx, UserPermissions permissions, PersonService personService)
    {
        _ctx            = ctx;
        _permissions    = permissions;
        _personService  = personService;
    }

    /// <summary>
    /// Finds the owner group of the person the address belongs to. FirstAsync throws when no row
    /// has this address id, so an unknown id fails here, before any permission is checked.
    /// </summary>
    private async Task<int> GetOwnerGroupIdAsync(int addressId)
    {
        return await _ctx.PersonAddresses
                         .Where(personAddress => personAddress.AddressId == addressId)
                         .Select(personAddress => personAddress.Person.OwnerGroupId)
                         .FirstAsync();
    }

    /// <summary>
    /// Throws when read permission is missing. A secret address read without secret permission is
    /// filtered out by the query, and the method then returns null rather than throwing.
    /// </summary>
    internal async Task<PersonAddressDto> GetPersonAddressAsync(int addressId)
    {
        if (!_permissions.HasPersonAddressReadPermission(await GetOwnerGroupIdAsync(addressId)))
            throw new ForbiddenException($"Keine Leseberechtigung für Adresse: {addressId}");

        bool hasSecretPermission = _permissions.HasSecretAddressPermission(await GetOwnerGroupIdAsync(addressId));

        // hasSecretPermission is a captured local, so for a caller without secret rights the
        // condition reduces to !IsSecret, and with them every address matches.
        var result = await _ctx.PersonAddresses
            .Where(address => (hasSecretPermission || !address.IsSecret)  && address.AddressId == addressId)
            .Include(x => x.Country)
            .Select(address => new PersonAddressDto(address))
            .FirstOrDefaultAsync();

        return result;
    }

    /// <summary>
    /// The owner group is looked up by person id, because the address does not exist yet.
    /// </summary>
    internal async Task CreatePersonAddressAsync(PersonAddressDto createDto)
    {
        int ownerGroupId = await _personService.GetOwnerGroupIdAsync(createDto.PersonId);

        if (!_permissions.HasPersonAddressWritePermission(ownerGroupId))
            throw new ForbiddenException($"Keine Schreibrechte für Adressen der Person: {createDto.PersonId}");

        if (createDto.IsSecret && !_permissions.HasSecretAddressPermission(ownerGroupId))
            throw new ForbiddenException("Keine Berechtigung für geheime Adressen");

        // Sort is set to one past the person's highest existing value. For example, existing sorts
        // 1, 2 and 3 give 4. The nullable cast makes MaxAsync return null for a person with no
        // addresses, so the ?? 0 gives a first address Sort 1.
        int maxSort = await _ctx.PersonAddresses
                                .Where(personAddress => personAddress.PersonId == createDto.PersonId)
                                .MaxAsync(personAddress => (int?)personAddress.Sort) ?? 0;

        var personAddress = new PersonAddress
        {
            PersonId         = createDto.PersonId,
            Street           = createDto.Street,
            PostCode         = createDto.PostCode,
            City             = createDto.City,
            Co               = createDto.Co,
            Sort             = (byte)(maxSort + 1),
            Name             = createDto.Name,
            Note             = createDto.Note,
            IsSecret         = createDto.IsSecret,
            IsTaxDomicile    = createDto.IsTaxDomicile,
            IsHomeAddress    = createDto.IsHomeAddress,
            CountryId        = createDto.Country?.CountryId,
        };

        _ctx.Add(personAddress);
        await _ctx.SaveChangesAsync();
    }

    /// <summary>
    /// PersonId is never copied from the DTO, so an address always stays with its person. Unlike
    /// creation, Sort is taken from the caller.
    /// </summary>
    internal async Task UpdatePersonAddressAsync(PersonAddressDto dto)
    {
        int ownerGroupId = await GetOwnerGroupIdAsync(dto.AddressId);

        if (!_permissions.HasPersonAddressWritePermission(ownerGroupId))
            throw new ForbiddenException($"Keine Schreibrechte für Adresse: {dto.AddressId}");

        var entity = await _ctx.PersonAddresses
                               .FirstAsync(address => address.AddressId == dto.AddressId);

        // The check uses both the stored and the incoming flag, so changing a secret address also
        // needs secret permission.
        if ((dto.IsSecret || entity.IsSecret) && !_permissions.HasSecretAddressPermission(ownerGroupId))
            throw new ForbiddenException("Keine Berechtigung für geheime Adressen");

        entity.Street        = dto.Street;
        entity.PostCode      = dto.PostCode;
        entity.City          = dto.City;
        entity.Co            = dto.Co;
        entity.Sort          = dto.Sort;
        entity.Name          = dto.Name;
        entity.Note          = dto.Note;
        entity.IsSecret      = dto.IsSecret;
        entity.IsTaxDomicile = dto.IsTaxDomicile;
        entity.IsHomeAddress = dto.IsHomeAddress;
        
        // With no country in the DTO, both the navigation and the key are cleared. Otherwise only
        // the key is set to the DTO's CountryId.
        if(dto.Country == null)
            entity.Country = null;
        entity.CountryId = dto.Country?.CountryId;

        // The entity was loaded through the context and is tracked, so the changed properties are
        // written on save.
        await _ctx.SaveChangesAsync();
    }

    /// <summary>
    /// Only write permission on the owner group is checked before the row is removed.
    /// </summary>
    internal async Task DeletePersonAddressAsync(int addressId)
    {        
        if (!_permissions.HasPersonAddressWritePermission(await GetOwnerGroupIdAsync(addressId)))
            throw new ForbiddenException($"Keine Schreibberechtigung für Addresse: {addressId}");

        var entity = await _ctx.PersonAddresses
                               .FirstAsync(address => address.AddressId == addressId);

        _ctx.Remove(entity);
        await _ctx.SaveChangesAsync();
    }

    /// <summary>
    /// Returns the ids in Sort order. A caller without read permission gets an empty list instead
    /// of an exception, and secret addresses are left out unless secret permission is held.
    /// </summary>
    internal async Task<List<int>> GetAddressIdsAsync(int personId)
    {
        if (!_permissions.HasPersonAddressReadPermission(await _personService.GetOwnerGroupIdAsync(personId)))
            return new List<int>();
        
        bool hasSecretPermission = _permissions.HasSecretAddressPermission(await _personService.GetOwnerGroupIdAsync(personId));

        var result = await _ctx.PersonAddresses
            .Where(address => (hasSecretPermission || !address.IsSecret) && address.PersonId == personId)
            .OrderBy(address => address.Sort)
            .Select(address => address.AddressId)
            .ToListAsync();

        return result;
    }

    /// <summary>
    /// Same permission and secret filtering as the id list, but it returns full DTOs with Country
    /// loaded, ordered by Sort.
    /// </summary>
    internal async Task<List<PersonAddressDto>> GetAddressesForPersonAsync(int personId)
    {
        if (!_permissions.HasPersonAddressReadPermission(await _personService.GetOwnerGroupIdAsync(personId)))
            return new List<PersonAddressDto>();
        
        bool hasSecretPermission = _permissions.HasSecretAddressPermission(await _personService.GetOwnerGroupIdAsync(personId));

        var result = await _ctx.PersonAddresses
            .Where(address => (hasSecretPermission || !address.IsSecret) && address.PersonId == personId)
            .Include(x => x.Country)
            .OrderBy(address => address.Sort)
            .Select(address => new PersonAddressDto(address))
            .ToListAsync();

        return result;
    }
}
