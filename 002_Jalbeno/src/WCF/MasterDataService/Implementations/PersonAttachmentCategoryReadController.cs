/*
 * Serves person attachment categories on the api/person-attachment-categories route by
 * specialising the generic read controller with a projection alone. Each entity becomes a
 * SimplePersonAttachmentCategory that carries its id and Name. No loading overrides are declared
 * here, so the base class's own behaviour applies.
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

public record SimplePersonAttachmentCategory(int PersonAttachmentCategoryId, string Name);

[ApiController]
[Route("api/person-attachment-categories")]
public class PersonAttachmentCategoryReadController : GenericReadController<PersonAttachmentCategory, SimplePersonAttachmentCategory>
{
    /// <summary>
    /// The context only goes to the base class; this controller keeps no fields of its own.
    /// </summary>
    public PersonAttachmentCategoryReadController(JalbenoContext ctx)
        : base(ctx, v => new SimplePersonAttachmentCategory(v.PersonAttachmentCategoryId, v.Name)) { }
}
