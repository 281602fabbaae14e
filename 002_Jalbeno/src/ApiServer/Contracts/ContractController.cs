/*
 * Serves the signed-in user's current contracts at api/contracts/profile. It reads the person id
 * from the request's user and passes it to ContractApplicationService.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data;

namespace Jalbeno.ApiServer.Contracts;

[ApiController]
[Route("api/contracts")]
public class ContractController : ControllerBase
{
    private readonly ContractApplicationService _service;

    public ContractController(
        ILogger<ContractController> logger,
        ContractApplicationService service
    )
    {
        _service = service;
    }

    [HttpGet("profile")]
    public async Task<ActionResult<List<ProfileContract>>> GetProfileContracts()
    {
        var person = HttpContext.GetV4User().PersonId;
        // A user without a person id gets a null result and no database lookup.
        if(!person.HasValue) return null; 
            
        return await _service.GetActiveContractByPersonIdAsync(person.Value);
    }
}
