/*
 * Serves the log table in pages through HTTP GET api/logs. Access is granted when the
 * configuration value AllowUnauthorizedLogView is true or when the caller's permissions contain
 * the db_securityadmin rule. Paging is by id: After and Before are exclusive bounds, and Take
 * defaults to 500. The response carries the lowest and highest id on the page so the client can
 * build its next request.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.LogApi;

public record GetLogs(int? Take, int? Before, int? After);
public record LogPage(IEnumerable<Log> Logs, int? LowestId, int? HighestId);

[Route("api/logs")]
public class LogController : ControllerBase {
    private JalbenoContext db;
    private UserPermissions permissions;

    private IConfiguration config;

    public LogController(JalbenoContext db,
                         UserPermissions permissions,
                         IConfiguration config,
                         ILogger<LogController> logger) {
        this.db = db;
        this.permissions = permissions;
        this.config = config;
    }

    [HttpGet]
    public async Task<ActionResult<LogPage>> GetLogs([FromQuery] GetLogs request) {
        bool allowUnAuthenticated = config.GetValue<bool>("AllowUnauthorizedLogView");
        
        bool authorized = allowUnAuthenticated || permissions.ContainsRule("db_securityadmin");
        if (!authorized)
            return Unauthorized();

        int take = request.Take ?? 500;
        IQueryable<Log> query = db.Logs;
        IQueryable<Log> afterQuery = request.After == null ? query : query.Where(v => v.Id > request.After);
        // For example, Before=1000 with the default Take returns up to 500 rows with ids from 999
        // downward, and passing the returned LowestId as the next Before continues to older rows.
        IQueryable<Log> beforeQuery = request.Before == null ? afterQuery : afterQuery.Where(v => v.Id < request.Before);
        // Rows are sorted by id, newest first, before Take picks the page.
        var logs = await beforeQuery.OrderByDescending(v => v.Id).Take(take).ToListAsync();
        // Min and Max are taken over int?, so an empty page yields null ids instead of throwing.
        return Ok(
            new LogPage(
                logs,
                logs.Min(v => (int?)v.Id),
                logs.Max(v => (int?)v.Id)
            )
        );
    }

}
