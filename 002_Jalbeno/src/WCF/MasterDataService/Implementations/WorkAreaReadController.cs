/*
 * Serves work areas on the api/work-areas route through the generic read controller. A projection
 * maps each work area to its id and Name, and an Includes override adds the related department to
 * the base query.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Extensions.Configuration;
using System.Text.Json;
using System.Text.Json.Serialization;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Jalbeno.Api;
using Jalbeno.Api.Pagination;
using Jalbeno.Api.External;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Http.Features;

namespace Jalbeno.WCF.MasterDataService.Implementations;

public record SimpleWorkArea(int WorkAreaId, string Name);

[ApiController]
[Route("api/work-areas")]
public class WorkAreaReadController : GenericReadController<WorkArea, SimpleWorkArea>
{
    /// <summary>
    /// Passes the context and the id-and-name projection on to the base class.
    /// </summary>
    public WorkAreaReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleWorkArea(v.WorkAreaId, v.Name)) { }

    /// <summary>
    /// Loads each work area's Department with it, although the SimpleWorkArea projection itself
    /// reads only the id and Name.
    /// </summary>
    protected override IQueryable<WorkArea> Includes(DbSet<WorkArea> ctx)
    {
        return ctx.Include(v => v.Department);
    }
}
