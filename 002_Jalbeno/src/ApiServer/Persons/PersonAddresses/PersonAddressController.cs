/*
 * Exposes person addresses over HTTP and passes every call straight to PersonAddressService, which
 * does the permission checks and data access. Reads are GET endpoints keyed by an address or
 * person id, and create, update and delete are all POST endpoints. Each write returns 200 only
 * after the service has saved; any exception from the service (such as ForbiddenException) is not
 * caught here.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.Persons.PersonAddresses;

/// <summary>
/// With [ApiController], the int parameters bind from the query string and the DTO and record
/// parameters bind from the JSON body, so every route sits under api/PersonAddress.
/// </summary>
[Route("api/[controller]")]
[ApiController]
public class PersonAddressController : ControllerBase
{
    private PersonAddressService _personAddressService;

    public PersonAddressController(PersonAddressService svc)
    {
        _personAddressService = svc;
    }

    [HttpGet("by-address-id")]
    public async Task<ActionResult<PersonAddressDto>> GetPersonAddress(int addressId)
    {
        return await _personAddressService.GetPersonAddressAsync(addressId);
    }

    [HttpGet("get-addressIds-by-personId")]
    public async Task<ActionResult<List<int>>> GetAddressIds(int personId)
    {
        return await _personAddressService.GetAddressIdsAsync(personId);
    }

    [HttpGet("get-addresses-by-personId")]
    public async Task<ActionResult<List<PersonAddressDto>>> GetAddresses(int personId)
    {
        return await _personAddressService.GetAddressesForPersonAsync(personId);
    }

    [HttpPost("create-person-address")]
    public async Task<ActionResult> CreatePersonAddress(PersonAddressDto request)
    {
        await _personAddressService.CreatePersonAddressAsync(request);
        return Ok();
    }

    [HttpPost("update-person-address")]
    public async Task<ActionResult> UpdatePerrsonAddress(PersonAddressDto request)
    {
        await _personAddressService.UpdatePersonAddressAsync(request);
        return Ok();
    }

    [HttpPost("delete-person-address")]
    public async Task<ActionResult> DeletePersonAddress(DeletePersonAddressRequest request)
    {   
        // Only the id from the body record reaches the service.
        await _personAddressService.DeletePersonAddressAsync(request.AddressId);
        return Ok();
    }

    public record DeletePersonAddressRequest(int AddressId);
}
