/*
 * Serves activity types picked by id, each with a back and fore colour. The full set is read from
 * JalbenoContext and passed through FixColors, which fills missing colours from Data.TsDb via
 * IColorService. The result is held in the app cache under one key and filtered per request.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Jalbeno.Core;
using Jalbeno.Data;
using Jalbeno.Framework;

using LazyCache;

namespace Jalbeno.ApiServer.ActivityTypes;

[ApiController]
[Route("api/[controller]")]
public class ActivityTypesController : ControllerBase
{
    private readonly JalbenoContext _ctx;
    private readonly IAppCache _cache;
    private readonly IColorService _colorService;
    
    public ActivityTypesController(JalbenoContext ctx, IAppCache cache, IColorService colorService)
    {
        _ctx = ctx;
        _cache = cache;
        _colorService = colorService;
    }
    
    private async Task<IEnumerable<SimpleActivityType>> GetAll()
    {
        // A null colour from the database becomes Color.Empty, which FixColors treats as missing (held in a
        // variable: EF refuses a constant of it in the projection).
        var empty = Color.Empty;
        // ToListAsync runs the query at once, so every call to GetAll reads the whole table.
        return await _ctx.ActivityTypes.Select(v => new SimpleActivityType(v.ActivityTypeId, v.Name, new BackAndForeColor(
            v.BackColorColor ?? empty, 
            v.ForeColorColor ?? empty))).ToListAsync();
    }
    
    private async Task<IEnumerable<SimpleActivityType>> GetAllWithFixedColors()
    {
        // Select is deferred, so FixColors, and with it any TsDb lookup, runs each time the
        // returned sequence is enumerated rather than once here.
        return (await GetAll()).Select(FixColors);
    }

    [HttpGet("activity-types-by-id")]
    public async Task<IEnumerable<SimpleActivityType>> GetActivityTypes([FromQuery] List<int> ids)
    {
        var all = await _cache.GetOrAddAsync("all-activity-types", GetAllWithFixedColors,  DateTimeOffset.Now.Date.AddMinutes(5));
        // Only cached types whose id appears in ids are returned; unknown ids are skipped,
        // duplicate ids add nothing, and an empty list yields an empty result.
        return all.Where(v => ids.Contains(v.ActivityTypeId));
    }
    
    private SimpleActivityType FixColors(SimpleActivityType a)
    {
        if (!a.Colors.IsEmpty) return a;
        // The with expression copies the record and swaps in a whole new colour pair, keeping its
        // id and name.
        return a with { Colors = GetActivityTypeColor(a.ActivityTypeId) };
    }

    private BackAndForeColor GetActivityTypeColor(int activityTypeId)
    {
        var ts = Data.TsDb.GetActivityType(activityTypeId);
        return _colorService.GetActivityColors(ts);
    }
}
