/*
 * Serves api/ScheduleExport/GetSimpleScheduleExports, which returns the id and name of each plan
 * export whose export class is currently registered, as filtered and sorted by PlanExportService.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Core.Settings;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Export;


namespace Jalbeno.ApiServer.ScheduleExport;

[ApiController]
[Route("api/[controller]")]
public class ScheduleExportController : ControllerBase
{
    private readonly PlanExportService planExportService;

    public ScheduleExportController(PlanExportService svc) => planExportService = svc;

    [HttpGet("GetSimpleScheduleExports")]
    public async Task<ActionResult<List<SimpleScheduleExport>>> GetSimpleScheduleExports() =>
        await planExportService.GetSimpleScheduleExportsAsync();
}
