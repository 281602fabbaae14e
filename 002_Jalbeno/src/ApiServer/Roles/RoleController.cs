/*
 * Exposes read-only GET endpoints under api/roles that hand their query values to a single
 * injected RoleService and return its results, together with the result shapes those endpoints
 * send back. Endpoints that take ownerGroups first turn those strings into owner group ids through
 * OwnerGroupService.GetOwnerGroupIdsFromTreeNodes and pass only the ids on. The controller holds
 * no state apart from the service. BasicCastTable and BasicCastTableRow compute their summary
 * values from the BasicCastDto entries each time those values are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer.OwnerGroups;
using Jalbeno.ApiServer.Productions;
using Jalbeno.ApiServer.Settings;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.ApiServer.Roles;

[ApiController]
[Route("api/roles")]
public class RoleController : ControllerBase
{
    private readonly RoleService roleService;

    /// <summary>
    /// Receives the RoleService through constructor injection, and every endpoint delegates to this
    /// one instance.
    /// </summary>
    public RoleController(RoleService svc) => roleService = svc;

    [HttpGet("details")]
    public async Task<ActionResult<Role>> GetRoleDetailsAsync(int roleId)
    {
        // The route template has no placeholder, so roleId is bound from the query string.
        return await roleService.GetRoleDetailsAsync(roleId);
    }

    [HttpGet("role-casts")]
    public async Task<ActionResult<List<RoleCastDto>>> GetRoleCastsAsync(int roleId, int? seasonId)
    {
        // seasonId is null when the query omits it, and that null is passed to the service
        // unchanged.
        return await roleService.GetRoleCastsAsync(roleId, seasonId);
    }

    [HttpGet("role-cast-table")]
    public async Task<ActionResult<List<RoleCastsTableRow>>> GetRoleCastTableAsync([FromQuery] int activityId, [FromQuery] List<string> ownerGroups)
    {
        // Owner group filters arrive as repeated ownerGroups query values in tree-node form and
        // are converted to ids here, so the service only ever receives ids.
        var ownerGroupIds = OwnerGroupService.GetOwnerGroupIdsFromTreeNodes(ownerGroups);
        return await roleService.GetRoleCastsTableAsync(activityId, ownerGroupIds);
    }

    /// <summary>
    /// Each tuple pairs an owner name, which may be null, with the cast list items for that owner.
    /// </summary>
    [HttpGet("role-cast-list-grouped-by-owner")]
    public async Task<ActionResult<List<Tuple<string?, List<RoleCastListItem>>>>> GetRoleCastListGroupedByOwnerAsync([FromQuery] int activityId, [FromQuery] List<string> ownerGroups)
    {
        var ownerGroupIds = OwnerGroupService.GetOwnerGroupIdsFromTreeNodes(ownerGroups);
        return await roleService.GetRoleCastListGroupedByOwnerAsync(activityId, ownerGroupIds);
    }

    /// <summary>
    /// Despite its name, this action returns the basic cast table for one production, optionally
    /// narrowed by season and owner groups.
    /// </summary>
    [HttpGet("basic-cast-table")]
    public async Task<ActionResult<BasicCastTable>> GetRoles([FromQuery] int productionId, [FromQuery] int? seasonId, [FromQuery] List<string> ownerGroups)
    {
        var ownerGroupIds = OwnerGroupService.GetOwnerGroupIdsFromTreeNodes(ownerGroups);
        return await roleService.GetBasicCastTableAsync(productionId, seasonId, ownerGroupIds);
    }

    [HttpGet("basic-cast-list-grouped-by-owner")]
    public async Task<ActionResult<List<Tuple<string?, List<RoleBasicCastListItem>>>>> GetRoleBasicCastListGroupedByOwnerAsync([FromQuery] int productionId, [FromQuery] int? seasonId, [FromQuery] List<string> ownerGroups)
    {
        var ownerGroupIds = OwnerGroupService.GetOwnerGroupIdsFromTreeNodes(ownerGroups);
        return await roleService.GetRoleBasicCastListGroupedByOwnerAsync(productionId, seasonId, ownerGroupIds);
    }
}

public class RoleCastDto
{
    public int Id { get; set; }

    public DateOnly Date { get; set; }

    public ProductionTitle ActivityType { get; set; }

    public ProductionTitle Title { get; set; }

    public string? Location { get; set; }

    /// <summary>
    /// The comma separated casts.
    /// </summary>
    public string? Casts { get; set; }

    public bool AutoCast { get; set; }

    public bool Locked { get; set; }
    /// <summary>
    /// Null when the activity has no time period.
    /// </summary>
    public Activities.TimePeriod? Time { get; set; }
}

public class RoleBasicCastListItem
{
    public int RoleId { get; set; }
    public int ProductionId { get; set; }
    public string RoleName { get; set; }

    public string? BasicCasts { get; set; }

    /// <summary>
    /// Nullable, unlike BasicCastTableRow.MaxGroupPosition, which reports 0 when there are no
    /// casts.
    /// </summary>
    public int? MaxGroupPosition { get; set; }
}

public class RoleCastListItem
{
    public int RoleId { get; set; }
    public string Role { get; set; }
    public int ProductionId { get; set; }
    public List<Persons.SimplePerson> Casts { get; set; } = [];
    public string? TimePeriod { get; set; }
    public Activities.StatusDto Status { get; set; }
    public bool? IsSecret { get; set; }
    public string Note { get; set; }
    public string? Owner { get; set; }
}

public class RoleCastsTableRow
{
    public string Role { get; set; }
    public int RoleId { get; set; }
    public string Cast { get; set; }
    public int PersonId { get; set; }
    public int ProductionId { get; set; }
    public string TimePeriod { get; set; }
    public Activities.StatusDto Status { get; set; }
    public bool? IsSecret { get; set; }
    public string Note { get; set; }
    public DateTime? MaskTimeBefore { get; set; }
    public DateTime? MaskTimeAfter { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}

public class BasicCastTable
{
    public List<BasicCastTableRow> Roles { get; set; }

    /// <summary>
    /// Joins every understudy position used by any row with 1 through 4, removes duplicates and
    /// sorts ascending, so at least four positions are always listed; for example, rows using
    /// positions 2 and 6 give [1, 2, 3, 4, 6].
    /// </summary>
    public List<int> UnderstudyPositions =>
        Roles.SelectMany(v => v.BasicCasts.Select(a => a.UnderstudyPosition)).Concat([1, 2, 3, 4]).Distinct().Order().ToList();

    /// <summary>
    /// Gives the highest understudy position across all rows, or 0 when there are no rows or no
    /// casts. It is not a count of casts and gets no padding to 4: with only position 2 in use it
    /// returns 2, while UnderstudyPositions still lists four entries.
    /// </summary>
    public int BasicCastsCount => Roles.Count > 0 ? Roles.Max(v => v.BasicCasts.Count() > 0 ? v.BasicCasts.Max(a => a.UnderstudyPosition) : 0) : 0;

    public MantineReactTableSettings TableSettings { get; set; }
}

public class BasicCastTableRow
{
    public int RoleId { get; set; }

    public string Name { get; set; }

    public string? OwnerGroup { get; set; }

    public int Pos { get; set; }

    /// <summary>
    /// Held as an IEnumerable, so it is enumerated again each time MaxGroupPosition or the table's
    /// computed properties are read.
    /// </summary>
    public IEnumerable<BasicCastDto> BasicCasts { get; set; }

    /// <summary>
    /// Computed on every read: 0 when there are no casts, otherwise the highest GroupPosition among
    /// them.
    /// </summary>
    public int MaxGroupPosition => !BasicCasts.Any() ? 0 : BasicCasts.Max(v => v.GroupPosition);

    public int Amount { get; set; }

    public bool AutomaticCast { get; set; }

    public ts_CastPrint PrintMode { get; set; }

    public bool Publish { get; set; }

    public string WorkArea { get; set; }

    public string ShortName { get; set; }

    public string Note { get; set; }

    public IEnumerable<string> Qualifications { get; set; }

    public string SeasonNote { get; set; }


    public short? MaskTime { get; set; }

    public short? MaskDuration { get; set; }

    public short? CleanUpMinutes { get; set; }
}

public class BasicCastDto
{
    public int UnderstudyPosition { get; set; }

    public int GroupPosition { get; set; }

    public string Name { get; set; }

    public string? Date { get; set; }

    public string? Note { get; set; }

    public bool IsSecret { get; set; }
}
