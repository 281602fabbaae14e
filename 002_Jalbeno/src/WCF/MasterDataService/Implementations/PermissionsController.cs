/*
 * Serves read-only HTTP endpoints for master-data lookup lists. Most controllers derive from
 * GenericReadController and hand it the context plus a projection that turns each entity into a
 * small flat record. Modules are listed from an enum rather than the database. Seasons also get an
 * extra anonymous endpoint that queries the context directly.
 */
using Jalbeno.Data;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Jalbeno.DataTypes.Enums;
using Microsoft.EntityFrameworkCore;
using Jalbeno.DataTypes;
using Jalbeno.Data.Services;
using System.Linq;

namespace Jalbeno.WCF.MasterDataService.Implementations;

[ApiController]
[Route("api/owner-groups")]
public class OwnerGroupReadController : GenericReadController<Jalbeno.Data.Models.OwnerGroup, SimpleOwnerGroup>
{
    public OwnerGroupReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleOwnerGroup(v.OwnerGroupId, v.Name)) { }
}


public record SimpleOwnerGroup(int OwnerGroupId, string Name);




[ApiController]
[Route("api/communication-types")]
public class CommunicationTypesReadController : GenericReadController<Jalbeno.Data.Models.CommunicationType, SimpleCommunicationType>
{
    public CommunicationTypesReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleCommunicationType(v.CommunicationTypeId, v.Name, v.Medium)) { }
}


public record SimpleCommunicationType(int CommunicationTypeId, string Name, KomTyp Medium);




[ApiController]
[Route("api/production-field-types")]
public class ProductionFieldTypesReadController : GenericReadController<Jalbeno.Data.Models.ProductionFieldType, SimpleProductionFieldType>
{
    public ProductionFieldTypesReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleProductionFieldType(v.ProductionFieldTypeId, v.Name)) { }
}


public record SimpleProductionFieldType(int ProductionFieldTypeId, string Name);




[ApiController]
[Route("api/shift-types")]
public class ShiftTypesReadController : GenericReadController<Jalbeno.Data.Models.ShiftType, SimpleShiftType>
{
    /// <summary>
    /// The projection reads through the TimeAccount navigation, so each shift type's time account
    /// must be loaded or translatable in the query.
    /// </summary>
    public ShiftTypesReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleShiftType(v.ShiftTypeId, v.Name,
            v.TimeAccount.Formel != eFormula.WorkingTime && v.TimeAccount.Formel != eFormula.OtherWorkingTime, v.IsWebQuickAccess)) { }
}


public record SimpleShiftType(int ShiftTypeId, string Name, bool IsAbsent, bool IsWebQuickAccess);





[ApiController]
[Route("api/body-measure-categories")]
public class BodyMeasureCategoriesReadController : GenericReadController<Jalbeno.Data.Models.BodyMeasureCategory, SimpleBodyMeasureCategory>
{
    public BodyMeasureCategoriesReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleBodyMeasureCategory(v.BodyMeasureCategoryId, v.Name)) { }
}


public record SimpleBodyMeasureCategory(int BodyMeasureCategoryId, string Name);




[ApiController]
[Route("api/body-measures")]
public class BodyMeasuresReadController : GenericReadController<Jalbeno.Data.Models.BodyMeasure, SimpleBodyMeasure>
{
    public BodyMeasuresReadController(JalbenoContext ctx)
        : base(ctx, v => new SimpleBodyMeasure(v.BodyMeasureId, v.Name)) { }
}


public record SimpleBodyMeasure(int BodyMeasureId, string Name);




[ApiController]
[Route("api/modules")]
public class ModulesReadController
{
    public ModulesReadController(JalbenoContext ctx)
    {
        
    }

    /// <summary>
    /// The result reflects the values of the ts_Module enum rather than stored data, so the list
    /// changes only when the enum changes.
    /// </summary>
    [HttpGet]
    public IEnumerable<ts_Module> GetModules()
    {
        return Enum.GetValues(typeof(ts_Module)).Cast<ts_Module>();
    }
}



[ApiController]
[Route("api/seasons")]
public class SeasonsReadController : GenericReadController<Jalbeno.Data.Models.Season, SimpleSeason>
{
    /// <summary>
    /// This reference is kept alongside the one given to the base class so the public endpoint can
    /// query Seasons itself.
    /// </summary>
    private JalbenoContext _ctx;
    private readonly ILogger<SeasonsReadController> _logger;

    public SeasonsReadController(JalbenoContext ctx, ILogger<SeasonsReadController> logger)
        : base(ctx, x => new SimpleSeason(x.SeasonId, x.Name, x.StartDate, x.EndDate))
    {
        _ctx = ctx;
        _logger = logger;
    }

    /// <summary>
    /// AllowAnonymous lets callers reach this route without the authorization that otherwise
    /// applies.
    /// </summary>
    [HttpGet("public")]
    [AllowAnonymous]
    public async Task<ActionResult<List<SimpleSeason>>> GetPublicSeasons()
    {
        // IgnoreQueryFilters drops any global filters configured for Season, so this list can
        // include rows that filtered queries hide. The projection repeats the one passed to the
        // base constructor, so a change to SimpleSeason needs both updated.
        return await _ctx.Seasons.IgnoreQueryFilters().Select(x => new SimpleSeason(x.SeasonId, x.Name, x.StartDate, x.EndDate)).ToListAsync();
    }
}

public record SimpleSeason(int SeasonId, string Name, DateOnly StartDate, DateOnly EndDate);
