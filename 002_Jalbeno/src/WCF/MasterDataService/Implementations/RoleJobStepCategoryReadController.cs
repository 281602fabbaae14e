/*
 * Serves role job step categories on the api/role-job-step-categories route by specialising the
 * generic read controller with a projection alone. Each entity becomes a SimpleRoleJobStepCategory
 * that holds its id and Name. No loading overrides are declared, so the base class's own behaviour
 * applies.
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

public record SimpleRoleJobStepCategory(int RoleJobStepCategoryId, string Name);

[ApiController]
[Route("api/role-job-step-categories")]
public class RoleJobStepCategoryReadController : GenericReadController<RoleJobStepCategory, SimpleRoleJobStepCategory>
{
    /// <summary>
    /// The context only goes to the base class; no fields are kept here.
    /// </summary>
    public RoleJobStepCategoryReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleRoleJobStepCategory(v.RoleJobStepCategoryId, v.Name)) { }
}
