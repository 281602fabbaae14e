/*
 * Serves HTTP endpoints for reading, adding, changing and deleting a person's body measurements,
 * passing each call to a BodyMeasurementService built from the injected context and permissions.
 * Each write endpoint first calls CheckWritePermission for a person id, then makes sure the
 * measurement it targets belongs to that same person. A measurement id that belongs to someone
 * else therefore fails with KeyNotFoundException, exactly like an unknown id. The table endpoint
 * checks read permission instead.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using static Jalbeno.ApiServer.Persons.BodyMeasurements.BodyMeasurementDtos;

namespace Jalbeno.ApiServer.Persons.BodyMeasurements;

[ApiController]
[Route("api/persons/body-measurements")]
public class BodyMeasurementController : ControllerBase
{
    private readonly BodyMeasurementService bodyMeasurementService;

    private readonly Jalbeno.Data.JalbenoContext ctx;

    public BodyMeasurementController(Jalbeno.Data.JalbenoContext ctx, UserPermissions permissions,
        ILogger<BodyMeasurementController> logger)
    {
        // The service gets the same context instance that is kept in ctx, so the ownership query
        // in UpdateBodyMeasure and the service calls work on one context.
        this.bodyMeasurementService = new BodyMeasurementService(ctx, permissions);
        this.ctx = ctx;
    }

    public record GetInitialDataAddRequest(int PersonId);

    [HttpGet("initial-data-add")]
    public async Task<ActionResult<InitialAddData>> GetInitialDataAdd(
        [FromQuery] GetInitialDataAddRequest request)
    {
        bodyMeasurementService.CheckWritePermission(request.PersonId);

        var initialAddData = await bodyMeasurementService.GetInitialDataAdd(request.PersonId);

        // When the service returns null, the request fails with KeyNotFoundException instead of
        // returning an empty success.
        if (initialAddData == null) throw new KeyNotFoundException("Couldnt find Measurement for Person");

        return Ok(initialAddData);
    }

    public record AddBodyMeasureRequest(int PersonId, BodyMeasurement Measurement);

    [HttpPost("add")]
    public async Task<ActionResult<BodyMeasurement>> AddBodyMeasure(
        [FromBody] AddBodyMeasureRequest request)
    {
        bodyMeasurementService.CheckWritePermission(request.PersonId);

        // Permission was checked only for request.PersonId, so the measurement must carry that
        // same id; otherwise a caller could pass the check for one person and write data for
        // another.
        if (request.PersonId != request.Measurement.PersonId) throw new Exception("Person Ids do not match.");

        var result = await bodyMeasurementService.Add(request.Measurement);

        return Ok(result);
    }


    public record GetInitialDataUpdateRequest(int BodyMeasurementId, int PersonId);

    [HttpGet("initial-data-update")]
    public async Task<ActionResult<BodyMeasurement>> GetInitialDataUpdate(
        [FromQuery] GetInitialDataUpdateRequest request)
    {
        bodyMeasurementService.CheckWritePermission(request.PersonId);

        var entity = await bodyMeasurementService.Get(request.BodyMeasurementId);

        // Example: measurement 5 is stored for person 2 but requested with PersonId 3; it is
        // reported as not found, just like a missing id.
        if (entity == null || entity.PersonId != request.PersonId)
            throw new KeyNotFoundException("Couldnt find Bodymeasurement");

        return Ok(entity);
    }

    public record UpdateBodyMeasureRequest(BodyMeasurement Measurement);

    [HttpPost("update")]
    public async Task<ActionResult<BodyMeasurement>> UpdateBodyMeasure(
        [FromBody] UpdateBodyMeasureRequest request)
    {
        // Here the permission check uses the person id inside the sent measurement, because this
        // request carries no separate person id.
        bodyMeasurementService.CheckWritePermission(request.Measurement.PersonId);

        // The stored measurement must belong to the sent person; checked without loading it, so
        // Update can still attach the sent instance.
        var exists = await ctx.BodyMeasurements.AnyAsync(v =>
            v.BodyMeasurementId == request.Measurement.BodyMeasurementId && v.PersonId == request.Measurement.PersonId);

        if (!exists)
            throw new KeyNotFoundException("Couldnt find Bodymeasurement");

        var result = await bodyMeasurementService.Update(request.Measurement);

        return Ok(result);
    }

    public record DeleteBodyMeasureRequest(int BodyMeasurementId, int PersonId);

    [HttpPost("delete")]
    public async Task<ActionResult> DeleteBodyMeasure(
        [FromBody] DeleteBodyMeasureRequest request)
    {
        bodyMeasurementService.CheckWritePermission(request.PersonId);

        // The entity is loaded only to check who owns it; the delete itself is then done by id.
        var entity = await bodyMeasurementService.Get(request.BodyMeasurementId);

        if (entity == null || entity.PersonId != request.PersonId)
            throw new KeyNotFoundException($"Körpermessung mit der Id = {request.BodyMeasurementId} wurde nicht gefunden");

        await bodyMeasurementService.Delete(request.BodyMeasurementId);
        // A successful delete returns 204 with no body.
        return NoContent();
    }

    public record GetPermissionsRequest(int PersonId);

    [HttpGet("permissions")]
    public async Task<ActionResult<UserPermissions.PermissionType>> GetCanWriteBodyMeasure(
        [FromQuery] GetPermissionsRequest request)
    {
        // No permission check runs here, since the result only reports what the caller may do for
        // this person.
        var permissions = await bodyMeasurementService
            .GetPermissions(request.PersonId);

        return Ok(permissions);
    }

    [HttpGet("table")]
    public async Task<ActionResult<BodyMeasurementService.BodyMeasurementsTable>> GetBodyMeasurementTable(
        [FromQuery] GetPermissionsRequest request)
    {
        // Reuses GetPermissionsRequest only because it carries just a PersonId, and it needs read
        // permission, not write.
        bodyMeasurementService.CheckReadPermission(request.PersonId);

        var table = await bodyMeasurementService.GetBodyMeasurementTable(request.PersonId);

        return Ok(table);
    }
}
