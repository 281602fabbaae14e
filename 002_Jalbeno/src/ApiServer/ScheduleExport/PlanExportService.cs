/*
 * Reads plan export definitions from the database. It lists only the ones whose export class is
 * registered with the export manager, and it loads a single definition by id.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core.Export;
using Jalbeno.Data;
using Jalbeno.Export;

namespace Jalbeno.ApiServer.ScheduleExport;

public class PlanExportService
{
    private readonly JalbenoContext context;
    private readonly IExportManager exportManager;

    public PlanExportService(JalbenoContext ctx, IExportManager exportManager)
    {
        context = ctx;
        this.exportManager = exportManager;
    }

    public async Task<List<SimpleScheduleExport>> GetSimpleScheduleExportsAsync()
    {
        // Registered exports are matched as "Name vVersion"; for example, Name "Pdf" with Version
        // 3 becomes "Pdf v3". A stored ExportClass must equal that text exactly to be listed.
        var registeredExportClasses = exportManager.GetRegisteredActivityExports().Select(n => n.Name + " v" + n.Version).ToList();
        // The list is sorted by PlanExportBez and cut down to id and name before it leaves the
        // database.
        return await context.PlanExports.Where(plan => registeredExportClasses.Contains(plan.ExportClass)).OrderBy(n => n.PlanExportBez)
            .Select(n => new SimpleScheduleExport(n.PlanExportId, n.PlanExportBez))
            .ToListAsync();
    }

    public async Task<Data.Models.PlanExport> GetPlanExportAsync(int planExportId)
    {
        // FirstAsync throws InvalidOperationException when no export has this id, instead of
        // returning null.
        return await context.PlanExports
            .Where(n => n.PlanExportId == planExportId)
            .FirstAsync();
    }
}
