/*
 * Serves a named export schedule as a zip download. The action checks the name, builds an
 * ExportSchedulesService from the request's context and every registered IActivityExport, and
 * streams back the archive the service returns.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Jalbeno.ApiServer.Authentication.ApiKey;
using Jalbeno.ApiServer.Authentication.BasicAuthentication;
using Jalbeno.Data;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.ApiServer.ExternalApi.ExportSchedules;

[AllowAnonymous]
[BasicAuthentication]
[ApiKey]
public class ExportSchedulesController : ExternalAPIController
{
   

    private JalbenoContext ctx;
    private IServiceProvider sp;

    public ExportSchedulesController(JalbenoContext ctx, IServiceProvider sp)
    {
       this.ctx = ctx;
       this.sp = sp;
    }

    [HttpGet("GetExport")]
    [ProducesResponseType(200, Type=typeof(FileStreamResult))]
    public async Task<FileStreamResult> GetExport([FromQuery, Required, MaxLength(100)] string? name)
    {
        // An empty name is reported as not found before any database lookup.
        if (string.IsNullOrEmpty(name))
        {
            throw new NotFoundException("no export name", false);
        }
        
        // The service is created per request and gets this controller's context, so it works in
        // the same request scope.
        ExportSchedulesService exportSchedulesService = new ExportSchedulesService(ctx, sp.GetServices<Jalbeno.Export.IActivityExport>());
        var zip = await exportSchedulesService.GetExport(name);
        // The download is always named download.zip, whatever the export name.
        return File(zip, "application/zip", "download.zip");
    }
}
