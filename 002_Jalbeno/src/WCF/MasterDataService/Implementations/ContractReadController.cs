/*
 * Exposes contracts on the api/contracts route by specialising the generic read controller. Each
 * contract is projected to its id and its person's KeyName. The overrides choose the related data
 * that is loaded for base queries, for tracked entries and for single lookups. A POST edit
 * endpoint works only in the Development environment and writes a contract's dates, owner group
 * and department work areas in one save. SimpleContractType, SimpleContract,
 * UpdateContractDepartment and EditContract are the request and response shapes.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System.Text.Json;
using System.Text.Json.Serialization;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Hosting;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.FileProviders;
using Jalbeno.Api;
using Jalbeno.Api.Pagination;
using Jalbeno.Api.External;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Http.Features;

namespace Jalbeno.WCF.MasterDataService.Implementations;
using Contract = Jalbeno.Data.Models.Contract;

public record SimpleContractType(int ContractTypeId, string Name);

public record SimpleContract(int ContractId, string Name);

public class UpdateContractDepartment
{
    public int ContractDepartmentId { get; set; }
    public int WorkAreaId { get; set; }
}

public class EditContract
{
    public int ContractId { get; set; }
    public DateOnly? StartDate { get; set; }
    public DateOnly? EndDate { get; set; }
    public int OwnerGroupId { get; set; }
    public List<UpdateContractDepartment> Departments { get; set; }
}

[ApiController]
[Route("api/contracts")]
public class ContractsReadController : GenericReadController<Contract, SimpleContract>
{
    JalbenoContext ctx;
    IWebHostEnvironment env;

    /// <summary>
    /// Hands the base class the projection that builds a SimpleContract from the contract id and
    /// its person's KeyName.
    /// </summary>
    public ContractsReadController(JalbenoContext ctx, IWebHostEnvironment env)
        : base(ctx, v => new SimpleContract(v.ContractId, v.Person.KeyName))
    {
        this.ctx = ctx;
        this.env = env;
    }

    protected override IQueryable<Contract> Includes(DbSet<Contract> ctx)
    {
        return ctx.Include(v => v.Person);
    }

    [HttpPost("edit")]
    public async Task<ActionResult> EditContract(EditContract request)
    {
        // Outside the Development environment the endpoint answers 404, as if the route did not
        // exist.
        if (!env.IsDevelopment())
        {
            return NotFound();
        }

        // Departments are included so the loop below can find them on the tracked entity;
        // SingleAsync throws if no contract has the requested id.
        Contract c = await this.ctx.Contracts.Include(v => v.ContractDepartments).SingleAsync(v => v.ContractId == request.ContractId);

        c.StartDate = request.StartDate;
        c.EndDate = request.EndDate;
        c.OwnerGroupId = request.OwnerGroupId;

        // Every listed department id must belong to this contract, or Single throws before
        // anything is saved; departments left out of the request keep their current work area.
        foreach (UpdateContractDepartment d in request.Departments)
        {
            c.ContractDepartments.Single(x => x.ContractDepartmentId == d.ContractDepartmentId).WorkAreaId = d.WorkAreaId;
        }

        // A single save writes the date, owner and work area changes together, since all of them
        // are tracked through the loaded contract.
        await ((DbContext)this.ctx).SaveChangesAsync(default(CancellationToken));

        return Ok();
    }

    protected override async Task Load(Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<Contract> entry)
    {
        entry.Collection(v => v.ContractDepartments);
        // Loads the departments and then the person for an already tracked entry, each in its own
        // query.
        await entry.Collection(v => v.ContractDepartments).LoadAsync();

        await entry.Reference(v => v.Person).LoadAsync();
    }

    protected override Task<Contract> LoadSingle(GetSingle request)
    {
        // Brings in the person, each department's work area and that work area's department for
        // one contract; SingleAsync throws when no contract matches request.Id.
        return
            this.ctx.Contracts
                .Include(v => v.Person)
                .Include(v => v.ContractDepartments)
                    .ThenInclude(v => v.WorkArea.Department)
                .SingleAsync(v => v.ContractId == request.Id);
    }
}
