/*
 * Returns the cast statuses whose ids appear in the query string. The whole status table is loaded
 * once into the shared cache, and each request filters that cached list in memory.
 */
using LazyCache;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Casts;

public class GetStatusByIdRequest
{
    public List<int> Ids { get; set; }
}

[ApiController]
[Route("api/[controller]")]
public class CastStatusController : ControllerBase
{
    private readonly JalbenoContext _ctx;
    private readonly IAppCache _cache;

    public CastStatusController(
        JalbenoContext ctx,
        IAppCache cache
    )
    {
        _ctx = ctx;
        _cache = cache;
    }

    private async Task<IEnumerable<CastStatus>> GetAll(){
        return 
            await _ctx.CastStatuses.ToListAsync();
    }

    [HttpGet("cast-statuses-by-id")]
    public async Task<IEnumerable<CastStatus>> GetCastStatuses(
        [FromQuery]List<int> ids
    )
    {
        if(ids == null)
            throw new NullReferenceException(nameof(ids));

        // All requests share this one cache key, so the database is read only when the entry is
        // missing or older than 16 minutes. Statuses changed in the meantime appear only after the
        // entry expires.
        var all = await _cache.GetOrAddAsync("all-cast-statuses", GetAll, TimeSpan.FromMinutes(16)); 
        return 
            all
            .Where(v=>ids.Contains(v.CastStatusId));
    }
}
