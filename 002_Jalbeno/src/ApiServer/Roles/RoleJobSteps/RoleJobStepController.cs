/*
 * Exposes role job step listing, creation, update, deletion and form data under
 * api/roles/job-steps. Each action passes the request straight to the injected RoleJobStepService
 * and returns either the service's result or an empty 200 response.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.Roles.RoleJobSteps;

[ApiController]
[Route("api/roles/job-steps")]
public class RoleJobStepController : ControllerBase
{
    private RoleJobStepService _svc { get; init; }

    public RoleJobStepController(RoleJobStepService svc)
    {
        _svc = svc;
    }

    /// <summary>
    /// The roleId comes from the query string, and the result pairs the step rows with a
    /// JobStepPermissions value.
    /// </summary>
    [HttpGet("by-roleId")]
    public async Task<ActionResult<Tuple<List<RoleJobStepDto>, JobStepPermissions>>> GetRoleJobSteps(int roleId)
    {
        return await _svc.GetRoleJobSteps(roleId);
    }

    [HttpPost("create")]
    public async Task<ActionResult> CreateRoleJobStep(CreateRoleJobStepDto data)
    {
        await _svc.CreateRoleJobStep(data);
        return Ok();
    }
    [HttpPost("update")]
    public async Task<ActionResult> UpdateRoleJobStep(UpdateRoleJobStepDto data)
    {
        await _svc.UpdateRoleJobStep(data);
        return Ok();
    }

    /// <summary>
    /// Delete receives its id in the request body, wrapped in this record, rather than in the
    /// route.
    /// </summary>
    public record DeleteJobStepRequest(int RoleJobStepId);

    [HttpPost("delete")]
    public async Task<ActionResult> iDeleteRoleJobStep(DeleteJobStepRequest request)
    {
        await _svc.DeleteRoleJobStep(request.RoleJobStepId);
        return Ok();
    }

    [HttpGet("create-update-from-data")]
    public async Task<ActionResult<CreateUpdateFormData>> GetCreateUpdateFromData(int roleId)
    {
        return await _svc.GetCreateUpdateFormDataAsync(roleId);
    }
}
