/*
 * Forwards street and locality lookups to the injected OpenPLZService, binding each request from
 * the query string. The service's responses are returned unchanged.
 */
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Core.Services.Common.OpenPLZ;

namespace Jalbeno.ApiServer.OpenPLZ;

[ApiController]
[Route("api/[controller]")]
public class OpenPLZController : ControllerBase
{

    private OpenPLZService openPLZService;

    public OpenPLZController(OpenPLZService openPLZService)
    {
        this.openPLZService = openPLZService;
    }

    [HttpGet("GetStreets")]
    public async Task<ActionResult<GetStreetsResponse>> GetStreets([FromQuery] GetStreetsRequest request)
    {
        // The request's properties are bound from the query string, so this GET needs no body.
        return await openPLZService.GetStreets(request);
    }

    [HttpGet("GetLocalities")]
    public async Task<ActionResult<GetLocalitiesResponse>> GetLocalities([FromQuery] GetLocalitiesRequest request)
    {
        return await openPLZService.GetLocalities(request);
    }
}
