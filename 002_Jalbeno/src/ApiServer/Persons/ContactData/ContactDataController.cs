/*
 * Serves the HTTP endpoints under api/persons/contact-data and hands each one to
 * ContactDataService. Every person-specific endpoint calls CheckPermissions first. That call
 * throws ForbiddenException when the caller lacks the needed flag, so service work only runs after
 * the check passes. Listing communication types has no such check.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Persons.ContactData;

[ApiController]
[Route("api/persons/contact-data")]
public class ContactDataController : ControllerBase
{
    private readonly ContactDataService _contactDataService;

    public ContactDataController(ILogger<ContactDataController> logger, ContactDataService svc)
    {
        _contactDataService = svc;
    }

    [HttpGet("communication-types")]
    public async Task<ActionResult<IEnumerable<CommunicationType>>> Get()
    {
        var types = await _contactDataService.GetCommunicationTypesAsync();
        return Ok(types);
    }


    public record GetIntialAddDataRequest(int PersonId);

    /// <summary>
    /// Returns an unsaved PersonContactData template with Sort 99 and CommunicationTypeId 0; it
    /// needs write permission even though nothing is stored.
    /// </summary>
    [HttpGet("inital-add-data")]
    public async Task<ActionResult<Data.Models.PersonContactData>> GetIntialAddData([FromQuery] GetIntialAddDataRequest request)
    {
        _contactDataService.CheckPermissions(request.PersonId, Jalbeno.Data.Permissions.UserPermissions.PermissionType.Write);

        return ContactDataService.GetInitialAddData(request.PersonId);
    }

    public record GetCommunicationValuesRequest(int PersonId);

    [HttpGet("get-communication-values")]
    public async Task<ActionResult<CommunicationValuesDto>> GetCommunicationValues([FromQuery] GetCommunicationValuesRequest request)
    {
        _contactDataService.CheckPermissions(request.PersonId, Jalbeno.Data.Permissions.UserPermissions.PermissionType.Read);
        // The service returns null when no person has this id.
        return await _contactDataService.GetCommunicationValues(request.PersonId);
    }

    public record UpdateCommunicationValuesRequest(List<CommunicationValue> Values, int PersonId);

    [HttpPost("update-communication-values")]
    public async Task<ActionResult> UpdateCommunicationValues(UpdateCommunicationValuesRequest request)
    {
        // This checks write access for the request's person; the service checks again for every
        // value against its own person id.
        _contactDataService.CheckPermissions(request.PersonId, Jalbeno.Data.Permissions.UserPermissions.PermissionType.Write);

        await _contactDataService.UpdateCommunicationValues(request.Values);

        return NoContent();
    }

    /// <summary>
    /// Secret entries are left out unless the caller has the Secret contact data flag for this
    /// person.
    /// </summary>
    [HttpGet("by-person-id")]
    public async Task<ActionResult<List<ContactDataDto>>> GetByPersonIdAync(int personId)
    {
        _contactDataService.CheckPermissions(personId, Jalbeno.Data.Permissions.UserPermissions.PermissionType.Read);
        return await _contactDataService.GetByPersonIdAsync(personId);
    }
}
