/*
 * Exposes person contact data over HTTP under api/persons/person-contact-data and passes each
 * request straight to the injected PersonContactDataService. It offers three calls: read one
 * person's entries, replace them in bulk, and list all communication types. Results come back as
 * the service returns them.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Persons.PersonContactData;

[ApiController]
[Route("api/persons/person-contact-data")]
public class PersonContactDataController : ControllerBase
{
    private readonly PersonContactDataService personContactDataService;
    public PersonContactDataController(PersonContactDataService svc)
    {
        personContactDataService = svc;
    }
    
    [HttpGet("person-contact-data")]
    public async Task<ActionResult<List<PersonContactDataDto>>> GetPersonContactDataAsync(int personId, bool includeEmptyDefaultCommunictionTypes)
    {
         return await personContactDataService.GetPersonContactDataAsync(personId, includeEmptyDefaultCommunictionTypes);
    }
    
    [HttpPost("update-person-contact-data")]
    public async Task<ActionResult> UpdatePersonContactDataAsync(UpdatePersonContactDataRequest request )
    {
        // The body carries the person's complete intended list. The service deletes stored entries
        // that are missing from it, so sending a partial list removes the rest.
        await personContactDataService.UpdatePersonContactData(request.PersonContactData, request.PersonId);
        return Ok();
    }

    [HttpGet("communication-types")]
    public async Task<ActionResult<List<CommunicationTypeDto>>> GetCommunicationTypeAsync()
    {
        return await personContactDataService.GetCommunicationTypesAsync();
    }
    
    
    
    
    
    public record UpdatePersonContactDataRequest(
        List<PersonContactDataDto> PersonContactData,
        int PersonId);

}
