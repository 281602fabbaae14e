/*
 * Serves client update requests under api/updates/client: reading the available update version,
 * downloading a named update file, and checking which named files exist. Each action passes
 * straight through to ClientUpdateService, and the classes below define the request and response
 * shapes.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.Updates.Client;

[ApiController]
[Route("api/updates/client")]
public class ClientUpdateController : ControllerBase
{
    private ClientUpdateService _updateService;

    public ClientUpdateController(ClientUpdateService svc, ILogger<ClientUpdateController> logger)
    {
        _updateService = svc;
    }
    
    [HttpGet("get-update-version")]
    public ActionResult<Version> GetUpdateVersion()
    {
        var version = _updateService.GetUpdateVersion();

        // A null version from the service becomes a 404 rather than an empty success.
        if (version == null)
        {
            return NotFound();
        }

        return Ok(version);
    }
    
    [HttpGet("get-update-file")]
    public async Task<ActionResult> GetUpdateFileAsync([FromQuery] string fileName)
    {
        var updtPcakage = await _updateService.GetUpdateFile(fileName);

        // The stream is sent as a generic binary download, and ASP.NET Core disposes it after
        // writing the response.
        return File(updtPcakage, "application/octet-stream");
    }
    
    [HttpPost("verify-update-files")]
    public VerifyUpdateFilesResponse VerifyUpdateFiles(VerifyUpdateFilesRequest request)
    {
        // The service stops with Success false at the first missing required file.
        return _updateService.VerifyUpdateFiles(request);
    }
}

public class GetUpdateVersionResponse
{
    public string? UpdateVersion { get; set; }
}

public class VerifyUpdateFilesResponse
{
    public bool Success { get; set; }
    public List<string> VerifiedFiles { get; set; }
}

public class VerifyUpdateFilesRequest
{
    public List<VerifyUpdateFileInfo> UpdateFiles { get; set; }
}

public class VerifyUpdateFileInfo 
{
    public string FileName { get; set; }
    public string Sha256Hash { get; set; }
    /// <summary>
    /// Decides whether a missing file fails the whole verification or is just left out.
    /// </summary>
    public bool IsOptional { get; set; }
}

public class GetUpdateFileRequest
{
    public string FileName { get; set; }
}
