/*
 * Turns roles, activity casts and basic casts from the database context into DTOs for screens.
 * These cover one role's casts across the activities of its production and child productions, the
 * cast table and owner-grouped list of a single activity, and a production's basic casts in a
 * season. Most methods query with eager includes, materialize, and then order, group and project
 * in memory. The activity and production views sort roles by their owner group module's
 * disposition number and then by Pos. The cast rule manager decides which cast-less activities
 * still show up and whether auto casting applies.
 */
using System.Drawing;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;
using Jalbeno.ApiServer.Activities;
using Jalbeno.ApiServer.Persons;
using Jalbeno.ApiServer.Productions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.ApiServer.Roles;

public class RoleService
{
    /// <summary>
    /// Context that every query in this class runs on.
    /// </summary>
    private readonly JalbenoContext ctx;
    /// <summary>
    /// Consulted only by GetCastsAsync, for the required-role-type and auto-cast rules.
    /// </summary>
    private readonly CastRuleManager castRuleManager;

    public RoleService(JalbenoContext ctx, CastRuleManager crm)
    {
        this.ctx = ctx;
        this.castRuleManager = crm;
    }

    /// <summary>
    /// Yields null when no role has the id; role type and category are loaded along with it.
    /// </summary>
    public async Task<Role> GetRoleDetailsAsync(int roleId)
    {
        return await ctx.Roles
                        .Include(v => v.RoleType)
                        .Include(v => v.RoleCategory)
                        .FirstOrDefaultAsync(v => v.RoleId == roleId);
    }

    public async Task<List<RoleCastDto>> GetRoleCastsAsync(int roleId, int? seasonId)
    {
        // When seasonId is null or matches no season, the period runs from DateOnly.MinValue to
        // DateOnly.MaxValue, so no activity is excluded by date.
        DateOnlyPeriod datePeriod = (await ctx.Seasons.FirstOrDefaultAsync(v => v.SeasonId == seasonId))?.Period ?? new DateOnlyPeriod(DateOnly.MinValue, DateOnly.MaxValue);
        return await GetCastsAsync(roleId, datePeriod);
    }

    public async Task<List<RoleCastDto>> GetCastsAsync(int roleId, DateOnlyPeriod datePeriod)
    {
        // FirstAsync throws when the role does not exist. The projection reads only the role type,
        // auto-cast flag, production id and the non-null child production ids from the
        // production's time flow.
        var roleInfos = await ctx.Roles
                                 .Where(n => n.RoleId == roleId)
                                 .Include(n => n.Production).ThenInclude(n => n.ProductionTimeFlowChildProductions.Where(nc => nc.ChildProductionId.HasValue))
                                 .Select(n => new
                                 {
                                     n.RoleTypeId,
                                     n.AutoCast,
                                     n.ProductionId,
                                     childProductionIds = n.Production.ProductionTimeFlowChildProductions.Where(nc => nc.ChildProductionId.HasValue)
                                                           .Select(nc => nc.ChildProductionId)
                                                           .ToList()
                                 })
                                 .FirstAsync();
        // Union drops duplicates, so child ids {7, 9} with production 5 give [7, 9, 5], and the
        // activity query below covers the parent and its children.
        var productionAndChildProductionIds = roleInfos.childProductionIds.Select(n => n.Value).Union(new[] { roleInfos.ProductionId }).ToArray();
        // Only this role's non-canceled casts are loaded, in group position order, on activities
        // ordered by date and start time. The Where after ToListAsync runs in memory: an activity
        // without a cast stays only if the rule manager requires the role type for its activity
        // type. Casts joins key names, so two casts give "Miller, Smith (Cover)". AutoCast needs
        // both the role flag and the rule for the activity type, and Locked is set when any cast
        // is secret.
        return (await ctx.ActivitiesWithDefaultFilter(datePeriod).Include(v => v.ActivityType)
                         .Where(v => productionAndChildProductionIds.Contains(v.ProductionId))
                         .OrderBy(n => n.Date).ThenBy(n => n.StartTime)
                         .Include(v => v.Location)
                         .Include(v => v.Production)
                         .Include(v => v.Casts.Where(n => n.RoleId == roleId && !n.IsCanceled).OrderBy(n => n.GroupPosition)).ThenInclude(n => n.Person)
                         .ToListAsync())
                         .Where(n => n.Casts.Any() || castRuleManager.IsInRoleTypeRequired(n.ActivityTypeId, roleInfos.RoleTypeId))
                         .Select(v => new RoleCastDto
                         {
                             Id = v.ActivityId,
                             Date = v.Date,
                             ActivityType = new ProductionTitle { Text = v.ActivityType.Name, isPerformance = v.ActivityType.IsPerformance },
                             Title = new ProductionTitle { Text = v.Title, isPerformance = v.ActivityType.IsPerformance },
                             Location = v.Location.Name,
                             Casts = v.Casts.JoinToString(", ", n => $"{n.Person.KeyName}{(n.IsCover ? " (Cover)" : string.Empty)}"),
                             AutoCast = roleInfos.AutoCast && castRuleManager.IsRoleTypeAutoCast(v.ActivityTypeId, roleInfos.RoleTypeId),
                             Locked = v.Casts.Any(c => c.IsSecret),
                             Time = GetTimePeriodByCast(v)
                         })
                         .ToList();
    }

    /// <summary>
    /// Without casts, the activity times are used, each blanked when its print flag is off. With
    /// casts, start is StartTime plus the smallest StartOffset, and end is StartTime plus the
    /// largest EndOffset when any cast has one. Example: start 19:00, offsets 0 and -30, end
    /// offsets 150 and null give 18:30 to 21:30. In the cast branch, a false PrintEndTime falls
    /// back to the activity EndTime instead of null.
    /// </summary>
    private TimePeriod GetTimePeriodByCast(Activity activity)
    {
        if (!activity.Casts.Any())
            return new TimePeriod
            {
                Start = activity.PrintStartTime ? activity.StartTime : null,
                End = activity.PrintEndTime ? activity.EndTime : null,
            };
        return new TimePeriod
        {
            Start = activity.PrintStartTime ? activity.StartTime.AddMinutes(activity.Casts.Min(n => n.StartOffset)) : null,
            End = activity.PrintEndTime && activity.Casts.Any(n => n.EndOffset.HasValue)
                      ? activity.StartTime.AddMinutes(activity.Casts.Max(m => m.EndOffset)!.Value)
                      : activity.EndTime,
        };
    }

    /// <summary>
    /// Builds one row per cast of each role of the activity's production, in module and Pos order.
    /// An empty ownerGroupIds means every owner group.
    /// </summary>
    public async Task<List<RoleCastsTableRow>> GetRoleCastsTableAsync(int activityId, List<int> ownerGroupIds)
    {
        var activity = await ctx.Activities.Include(v => v.ActivityType).FirstOrDefaultAsync(v => v.ActivityId == activityId);
        var startTimeOfActivity = activity.StartTime;
        var isActivityTypeUsingSetupTimes = activity.ActivityType.UseSetupTimes;

        // AsSplitQuery sends the collection includes as separate SQL queries. AsNoTracking is
        // enough because the entities are only read into rows.
        var roles = await ctx.Roles.Where(v => v.Production.Activities.Any(v => v.ActivityId == activityId))
                             .Where(v => ownerGroupIds.Count == 0 || ownerGroupIds.Contains(v.OwnerGroupId))
                             .Include(v => v.RoleType)
                             .Include(v => v.OwnerGroup)
                             .Include(v => v.Casts.Where(v => v.ActivityId == activityId)).ThenInclude(v => v.CastStatus)
                             .Include(v => v.Casts).ThenInclude(v => v.Person)
                             .Include(v => v.RolePositionInfoRoles)
                             .AsSplitQuery()
                             .AsNoTracking()
                             .ToListAsync();

        var roleCastsTableRows = new List<RoleCastsTableRow>();
        foreach (var role in roles.OrderBy(v => v.OwnerGroup.Modul.GetDispositionModuleNumber())
                                  .ThenBy(v => v.Pos))
        {
            // A role without casts still gets a row carrying just its name, so unstaffed roles
            // appear in the table.
            if (role.Casts.Count == 0)
            {
                roleCastsTableRows.Add(new RoleCastsTableRow
                {
                    Role = role.Name.IsNullOrEmpty() ? role.RoleType.Name : role.Name,
                });
            }
            else
            {
                foreach (var cast in role.Casts
                                         .OrderBy(v => v.GroupPosition))
                {
                    // Preparation and clean-up times are kept per group position. No match leaves
                    // roleTimes null and both mask times null.
                    var roleTimes = role.RolePositionInfoRoles.FirstOrDefault(c => c.RoleId == role.RoleId && c.GroupPosition == cast.GroupPosition);
                    roleCastsTableRows.Add(new RoleCastsTableRow
                    {
                        ProductionId = role.ProductionId,
                        Role = role.Name.IsNullOrEmpty() ? role.RoleType.Name : role.Name,
                        RoleId = role.RoleId,
                        Cast = cast.Person.FullName,
                        PersonId = cast.PersonId,
                        StartTime = GetOffsetTime(startTimeOfActivity, cast.StartOffset),
                        EndTime = GetOffsetTime(startTimeOfActivity, cast.EndOffset),
                        MaskTimeBefore = GetMaskTime(isActivityTypeUsingSetupTimes, activity.StartTime, roleTimes?.PreparationStartOffsetMinutes),
                        MaskTimeAfter = GetMaskTime(isActivityTypeUsingSetupTimes, activity.EndTime, roleTimes?.CleanUpMinutes),
                        Status = cast.CastStatus.Name == "--"
                                     ? null
                                     : new StatusDto
                                     {
                                         Name = cast.CastStatus.Name,
                                         Color = GetHexColor(cast.CastStatus.ForeColor)
                                     },
                        IsSecret = cast.IsSecret,
                        Note = cast.Note
                    });
                }
            }
        }

        return roleCastsTableRows;
    }

    /// <summary>
    /// A null color stays null. Otherwise the int is read as ARGB and its hex value gets a leading
    /// "#".
    /// </summary>
    private static string? GetHexColor(int? color) { return color == null ? null : $"#{System.Drawing.Color.FromArgb(color.Value).GetHexValue()}"; }

    /// <summary>
    /// A zero offset counts as absent, as does an activity type without setup times. With an end of
    /// 22:00 and 30 clean-up minutes the result is 22:30. With a start of 19:00 and a preparation
    /// offset of -60 it is 18:00.
    /// </summary>
    private static DateTime? GetMaskTime(bool useSetupTimes, DateTime time, short? offset)
    {
        return useSetupTimes && offset != null && offset.Value != 0
                   ? time.AddMinutes(offset.Value)
                   : null;
    }

    /// <summary>
    /// A null offset returns the base time unchanged instead of null, unlike GetMaskTime.
    /// </summary>
    private static DateTime GetOffsetTime(DateTime time, short? offset)
    {
        return offset.HasValue
                   ? time.AddMinutes(offset.Value)
                   : time;
    }

    /// <summary>
    /// Canceled and cover casts are left out. Grouping by the Role instance works because the
    /// tracked query resolves each role to one instance shared by its casts. The second GroupBy
    /// keeps first-occurrence order, so owners follow the module and Pos sort of their first role.
    /// A role counts as secret if any of its casts is.
    /// </summary>
    public async Task<List<Tuple<string, List<RoleCastListItem>>>> GetRoleCastListGroupedByOwnerAsync(int activityId, List<int> ownerGroupIds)
    {
        return (await ctx.Casts
                         .Where(v => v.ActivityId == activityId && !v.IsCanceled && !v.IsCover)
                         .Where(v => ownerGroupIds.Count == 0 || ownerGroupIds.Contains(v.Role.OwnerGroupId))
                         .Include(v => v.Person)
                         .Include(v => v.Role).ThenInclude(v => v.OwnerGroup)
                         .Include(v => v.Role.RoleType)
                         .AsSplitQuery()
                         .ToListAsync())
               .GroupBy(v => v.Role)
               .OrderBy(v => v.Key.OwnerGroup.Modul.GetDispositionModuleNumber())
               .ThenBy(v => v.Key.Pos)
               .Select(v => new RoleCastListItem
               {
                   Role = v.Key.Name.IsNullOrEmpty() ? v.Key.RoleType.Name : v.Key.Name,
                   RoleId = v.Key.RoleId,
                   ProductionId = v.Key.ProductionId,
                   Casts = v.OrderBy(a => a.GroupPosition).Select(c => new SimplePerson(c.PersonId, c.Person.FullName)).ToList(),
                   IsSecret = v.Any(d => d.IsSecret),
                   Owner = v.Key.OwnerGroup.Name
               })
               .GroupBy(v => v.Owner)
               .Select(v => Tuple.Create(v.Key, v.ToList()))
               .ToList();
    }

    /// <summary>
    /// The production's roles with the last names of their basic casts in the season (all seasons without one),
    /// grouped per owner group name in the order of GetBasicCastTableAsync.
    /// </summary>
    public async Task<List<Tuple<string?, List<RoleBasicCastListItem>>>> GetRoleBasicCastListGroupedByOwnerAsync(int productionId, int? seasonId, List<int> ownerGroupIds)
    {
        // SingleOrDefaultAsync throws if more than one season matches, and an unknown id behaves
        // like no season.
        Season? season = seasonId is not null ? await ctx.Seasons.SingleOrDefaultAsync(s => s.SeasonId == seasonId) : null;
        DateOnlyPeriod period = season is not null ? new DateOnlyPeriod(season.StartDate, season.EndDate) : new DateOnlyPeriod(DateOnly.MinValue, DateOnly.MaxValue);

        // A basic cast is loaded when its dates overlap the period: it starts no later than the
        // period end and ends no earlier than the period start. A missing date is open-ended on
        // that side.
        var roles = await ctx.Roles.Where(v => v.ProductionId == productionId)
                             .Where(v => ownerGroupIds.Count == 0 || ownerGroupIds.Contains(v.OwnerGroupId))
                             .Include(v => v.OwnerGroup)
                             .Include(v => v.RoleType)
                             .Include(v => v.BasicCasts.Where(bc => (bc.StartDate <= period.End || bc.StartDate == null)
                                                                    && (bc.EndDate >= period.Start || bc.EndDate == null))).ThenInclude(v => v.Person)
                             .AsSplitQuery()
                             .ToListAsync();

        // The owner key can be null when a role has no owner group. Groups keep the order of their
        // first role. BasicCasts orders last names by group position and then understudy position.
        // Both BasicCasts and MaxGroupPosition are null for a role without basic casts.
        return roles.OrderBy(v => v.OwnerGroup.Modul.GetDispositionModuleNumber())
                    .ThenBy(v => v.Pos)
                    .GroupBy(v => v.OwnerGroup?.Name)
                    .Select(g => Tuple.Create(g.Key, g.Select(v => new RoleBasicCastListItem
                    {
                        RoleId = v.RoleId,
                        ProductionId = v.ProductionId,
                        RoleName = v.Name.IsNullOrEmpty() ? v.RoleType.Name : v.Name,
                        BasicCasts = v.BasicCasts.Count == 0 ? null : v.BasicCasts.OrderBy(c => c.GroupPosition).ThenBy(c => c.UnderstudyPosition)
                                                                       .Select(c => c.Person?.LastName).JoinToString(", "),
                        MaxGroupPosition = v.BasicCasts.Count == 0 ? null : v.BasicCasts.Max(c => (int)c.GroupPosition)
                    }).ToList()))
                    .ToList();
    }

    public async Task<BasicCastTable> GetBasicCastTableAsync(int productionId, int? seasonId, List<int> ownerGroupIds)
    {
        Season? season = seasonId is not null ? await ctx.Seasons.SingleOrDefaultAsync(s => s.SeasonId == seasonId) : null;
        // Without a season, the period comes from the parameterless constructor, not the full
        // MinValue to MaxValue range used by GetRoleBasicCastListGroupedByOwnerAsync.
        DateOnlyPeriod period = season is not null ? new DateOnlyPeriod(season.StartDate, season.EndDate) : new DateOnlyPeriod();

        // RoleSeasons is limited to the requested season, so FirstOrDefault below yields that
        // season's note or null.
        var roles = await ctx.Roles.Where(v => v.ProductionId == productionId)
                             .Where(v => ownerGroupIds.Count == 0 || ownerGroupIds.Contains(v.OwnerGroupId))
                             .Include(v => v.OwnerGroup)
                             .Include(v => v.BasicCasts.Where(bc => (bc.StartDate <= period.End || bc.StartDate == null)
                                                                    && (bc.EndDate >= period.Start || bc.EndDate == null)).OrderBy(v => v.GroupPosition)).ThenInclude(v => v.Person)
                             .Include(v => v.RolePositionInfoRoles)
                             .Include(v => v.QualificationRoles).ThenInclude(v => v.Qualification)
                             .Include(v => v.RoleSeasons.Where(n => n.SeasonId == seasonId))
                             .Include(v => v.RoleType)
                             .AsSplitQuery()
                             .ToListAsync();
        // Basic casts are flattened from all loaded roles before sorting. Their highest understudy
        // position, or 0 when there are none, is passed along with the roles.
        var basicCasts = roles.SelectMany(v => v.BasicCasts).ToList();
        roles = roles.OrderBy(v => v.OwnerGroup.Modul.GetDispositionModuleNumber())
                     .ThenBy(v => v.Pos)
                     .ToList();

        // Each role group position yields one row. Publish is always false here, and the mask
        // values come from the role position info of that group position.
        return new BasicCastTable
               {
                   Roles = BasicCastsByRole.GetRoleCastIgnoreSeason(roles, basicCasts, basicCasts.Count > 0 ? basicCasts.Max(v => v.UnderstudyPosition) : (byte)0)
                                           .SelectMany(v => v.BasicCastsByRoleGroupPosition.Select(v =>
                                                                         new BasicCastTableRow
                                                                         {
                                                                             RoleId = v.Role.RoleId,
                                                                             Name = v.Role.Name,
                                                                             OwnerGroup = v.Role.OwnerGroup?.Name,
                                                                             Pos = v.Role.Pos,
                                                                             Amount = v.Role.PersonCount,
                                                                             AutomaticCast = v.Role.AutoCast,
                                                                             PrintMode = v.Role.PrintMode,
                                                                             Publish = false,
                                                                             WorkArea = v.Role.RoleType.ShortName,
                                                                             ShortName = v.Role.DisplayName,
                                                                             Note = v.Role.Note,
                                                                             Qualifications = v.Role.QualificationRoles?.Select(v => v.Qualification.Name),
                                                                             SeasonNote = v.Role.RoleSeasons?.FirstOrDefault()?.Note,
                                                                             MaskTime = GetMaskTime(v),
                                                                             MaskDuration = GetMaskDuration(v),
                                                                             CleanUpMinutes = GetCleanUpMinutes(v),
                                                                             BasicCasts = v.CastList.Select(v => new BasicCastDto
                                                                                                                 {
                                                                                                                     UnderstudyPosition = v.UnderstudyPosition,
                                                                                                                     GroupPosition = v.GroupPosition,
                                                                                                                     Name = v.Person?.LastName,
                                                                                                                     Date = GetDateString(v, season),
                                                                                                                     Note = v.Note,
                                                                                                                     IsSecret = v.IsSecret
                                                                                                                 })
                                                                         }))
                                           .ToList()
               };
    }


    /// <summary>
    /// Returns a date label only when the basic cast is narrower than the season. Both bounds
    /// inside give "dd.MM.yyyy - dd.MM.yyyy", only a later start gives "ab " plus the start, and
    /// only an earlier end gives "bis " plus the end. A null cast, null season, or one covering the
    /// whole season gives null.
    /// </summary>
    private static string? GetDateString(BasicCast v, Season season)
    {
        if (v is null || season is null)
            return null;
        if (v.StartDate.HasValue && v.StartDate.Value > season.StartDate && v.EndDate.HasValue && v.EndDate.Value < season.EndDate)
            return $"{v.StartDate.Value.ToString("dd.MM.yyyy")} - {v.EndDate.Value.ToString("dd.MM.yyyy")}";

        if (v.StartDate.HasValue && v.StartDate.Value > season.StartDate)
            return $"ab {v.StartDate.Value.ToString("dd.MM.yyyy")}";

        if (v.EndDate.HasValue && v.EndDate.Value < season.EndDate)
            return $"bis {v.EndDate.Value.ToString("dd.MM.yyyy")}";

        return null;
    }

    /// <summary>
    /// Flips the sign of the stored preparation offset, so -60 minutes before the start becomes 60.
    /// It is null when no position info or offset exists.
    /// </summary>
    public static short? GetMaskTime(BasicCastsByRoleGroupPosition v)
    {
        var rolePositionInfo = GetRolePositionInfo(v);

        return rolePositionInfo?.PreparationStartOffsetMinutes is not null
                   ? (short)(rolePositionInfo.PreparationStartOffsetMinutes * -1)
                   : null;
    }

    /// <summary>
    /// Passes through the preparation duration of the matching position info, or null.
    /// </summary>
    private static short? GetMaskDuration(BasicCastsByRoleGroupPosition v)
    {
        var rolePositionInfo = GetRolePositionInfo(v);

        return rolePositionInfo?.PreparationDurationMinutes is not null
                   ? rolePositionInfo.PreparationDurationMinutes
                   : null;
    }

    /// <summary>
    /// Passes through the clean-up minutes of the matching position info, or null.
    /// </summary>
    private static short? GetCleanUpMinutes(BasicCastsByRoleGroupPosition v)
    {
        var rolePositionInfo = GetRolePositionInfo(v);

        return rolePositionInfo?.CleanUpMinutes is not null
                   ? rolePositionInfo.CleanUpMinutes
                   : null;
    }

    /// <summary>
    /// The group position is taken from the first basic cast in the list, so an empty list yields
    /// null. Otherwise it returns the role's position info with the same group position, or null.
    /// </summary>
    private static RolePositionInfo? GetRolePositionInfo(BasicCastsByRoleGroupPosition v)
    {
        short? groupPosition = v.CastList.FirstOrDefault()?.GroupPosition;
        return groupPosition==null ? null : v.Role.RolePositionInfoRoles.FirstOrDefault(x => x.GroupPosition == groupPosition);
    }
}
