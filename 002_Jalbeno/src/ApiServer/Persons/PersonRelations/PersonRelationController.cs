/*
 * Exposes a read-only endpoint under api/persons/relations that returns a person's active
 * relations, as built by PersonRelationService, to the caller.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.Persons.PersonRelations;

[ApiController]
[Route("api/persons/relations")]
public class PersonRelationController : ControllerBase
{
    private PersonRelationService _service;

    public PersonRelationController(PersonRelationService svc)
    {
        this._service = svc;
    }

    /// <summary>
    /// Both values bind from the query string.
    /// </summary>
    [HttpGet("by-person-id")]
    public async Task<ActionResult<PersonRelationsDto>> GetByPersonIdAsync(int personId, bool includeCustomers)
    {
        return await _service.GetByPersonIdAsync(personId, includeCustomers);
    }
}
