using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.ExternalApi;

/// <summary>
/// Base of the external API's controllers: their routes start with "_api/v2", which puts them into the "v2" Swagger
/// document.
/// </summary>
[ApiController]
[Route("_api/v2/[controller]")]
public abstract class ExternalAPIController : ControllerBase
{
}
