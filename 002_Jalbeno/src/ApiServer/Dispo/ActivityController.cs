/*
 * Serves activity schedule data over HTTP, either as a flat list or grouped by date. Each endpoint
 * works out a date period and queries activities through the context's default filter, with
 * production, location, type and status loaded. It converts each activity with
 * ActivityInformationDto.ConvertActivity, then fills in rehearsal numbers from ActivityService for
 * that same period. The tile endpoint takes its period and its location, owner-group and
 * activity-type filters from a stored dashboard tile's configuration. Grouped results are built in
 * memory: one tuple per date, with dates ascending and activities sorted by start time.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Jalbeno.ApiServer.Activities;
using Jalbeno.Data;
using Jalbeno.Data.ModelExtensions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.ApiServer.Dispo;

[ApiController]
[Route("api/[controller]")]
public class ActivityController : ControllerBase
{
    /// <summary>
    /// Database context used for the activity queries and for looking up dashboard tiles.
    /// </summary>
    private readonly JalbenoContext _context;
    /// <summary>
    /// Supplies the per-activity rehearsal numbers that SetRehearseNumber copies onto the DTOs.
    /// </summary>
    private readonly ActivityService _activityService;

    public ActivityController(JalbenoContext dbctx, ILogger<ActivityController> log, ActivityService activityService)
    {
        _context = dbctx;
        _activityService = activityService;
    }

    [HttpGet("get-activity-information")]
    public async Task<ActionResult<List<ActivityInformationDto>>> GetActivityInformation(DateOnly? start = null, DateOnly? end = null)
    {
        // The same period drives both the query and SetRehearseNumber, so the rehearsal numbers
        // line up with the activities returned.
        var period = DateOnlyPeriod.GetDatePeriodOrToday(start, end);
        // ConvertActivity reads Location, ActivityType and ActivityStatus, so these navigations
        // are included. The sorting by date and then start time happens before projection.
        var activities = await _context.ActivitiesWithDefaultFilter(period)
            .Include(n => n.Production)
            .Include(n => n.Location)
            .Include(n => n.ActivityType)
            .Include(n => n.ActivityStatus)
            .OrderBy(n => n.Date)
            .ThenBy(n => n.StartTime)
            .Select(activity => ActivityInformationDto.ConvertActivity(activity))
            .ToListAsync();

        // Runs after the list is materialized because it changes the DTOs in place.
        await SetRehearseNumber(activities, period);
        return activities;
    }

    [HttpGet("get-activity-information-group-by-date")]
    public async Task<ActionResult<List<Tuple<DateOnly, List<ActivityInformationDto>>>>> GetActivityInformationGroupByDate(DateOnly? start = null, DateOnly? end = null)
    {
        var period = DateOnlyPeriod.GetDatePeriodOrToday(start, end);
        // Unlike the flat endpoint, this query has no ordering, because the grouping below sorts
        // the results itself.
        var activities = await _context.ActivitiesWithDefaultFilter(period)
            .Include(n => n.Production)
            .Include(n => n.Location)
            .Include(n => n.ActivityType)
            .Include(n => n.ActivityStatus)
            .Select(activity => ActivityInformationDto.ConvertActivity(activity))
            .ToListAsync();

        await SetRehearseNumber(activities, period);

        // For example, three activities on 3 and 5 March give two tuples: 3 March with its
        // activities sorted by StartTime, then 5 March.
        return activities.GroupBy(n => n.Date)
                .Select(n => Tuple.Create(n.Key, n.OrderBy(a => a.StartTime).ToList()))
            .OrderBy(n => n.Item1)
            .ToList();
    }

    /// <summary>
    /// Request body naming the dashboard tile whose stored configuration defines the query.
    /// </summary>
    public record GetActivityInformationForByTileIdParam(int TileId);
    [HttpPost("get-activities-for-tile-id")]
    public async Task<ActionResult<List<Tuple<DateOnly, List<ActivityInformationDto>>>>> GetActivityInformationForByTileId([FromBody] GetActivityInformationForByTileIdParam param)
    {
        // Looked up by primary key; an unknown id stops the request with KeyNotFoundException.
        var q = await _context.DashboardTiles.FindAsync(param.TileId);

        if (q == null)
        {
            throw new KeyNotFoundException();
        }

        var tile = new ActivitiesTile(q);
        // A tile without a configuration falls back to a default ActivityTileConfig.
        var config = tile.Config ?? new ActivityTileConfig();
        // The period runs from today minus DaysInPast to today plus DaysInFuture. For example,
        // with DaysInPast 2 and DaysInFuture 7 on the 10th, it covers the 8th through the 17th.
        var period = new DateOnlyPeriod(DateOnly.FromDateTime(DateTime.Today.AddDays(config.DaysInPast * -1)), DateOnly.FromDateTime(DateTime.Today.AddDays(config.DaysInFuture)));

        // When a lookup returns null, the matching value set stays null, and the Where below then
        // skips that filter. A non-null empty set would match no activities.
        var locationGroups = TreeViewHelper.GetStagesByNames(config.LocationGroups, includeDeprecated: false, includeWithOutDepartments: false);
        var locationGroupValues = locationGroups?.Select(x => x.LocationId);

        var ownerGroups = TreeViewHelper.GetGroupsByNames(config.OwnerGroups, includeDeprecated: false);
        var ownerGroupValues = ownerGroups?.Select(x => x.OwnerGroupId);
        
        var activityTypes = TreeViewHelper.GetAuffTypesByNames(config.ActivityTypes, includeDeprecated: false, includeWithOutSelectableTypes: false);
        var activityTypeValues = activityTypes?.Select(x => x.ActivityTypeId);

        // All three filters must hold together. The owner group is checked on the activity's
        // production, not on the activity itself.
        var activities = await _context.ActivitiesWithDefaultFilter(period)
            .Include(n => n.Production)
            .Include(n => n.Location)
            .Include(n => n.ActivityType)
            .Include(n => n.ActivityStatus)
            .Where(x => (locationGroupValues == null || locationGroupValues.Contains(x.LocationId))
                        && (ownerGroupValues == null || ownerGroupValues.Contains(x.Production.OwnerGroupId))
                        && (activityTypeValues == null || activityTypeValues.Contains(x.ActivityTypeId))
            )
            .Select(activity => ActivityInformationDto.ConvertActivity(activity))
            .ToListAsync();

        await SetRehearseNumber(activities, period);

        return activities.GroupBy(n => n.Date)
                .Select(n => Tuple.Create(n.Key, n.OrderBy(a => a.StartTime).ToList()))
            .OrderBy(n => n.Item1)
            .ToList();
    }

    /// <summary>
    /// Gets a map from activity id to rehearsal number (counted by type within the season) for the
    /// period. Activities missing from the map keep a null RehearseNumber.
    /// </summary>
    private async Task SetRehearseNumber(IEnumerable<ActivityInformationDto> activities, DateOnlyPeriod period)
    {
        var activityNumberDict = await _activityService.GetActivityNumberDictionary(period, ActivityService.ActivityNumberType.RehearsalByTypInSeason);

        // An empty map means nothing to assign, so the loop is skipped.
        if (activityNumberDict.Count == 0)
        {
            return;
        }

        activities.ForEach(n =>
        {
            if (activityNumberDict.TryGetValue(n.ActivityId, out var number))
            {
                n.RehearseNumber = number;
            }
        });
    }
}

/// <summary>
/// Flattened view of one activity, with its location, type and status sent as nested objects.
/// </summary>
public class ActivityInformationDto
{
    public int ActivityId { get; set; }
    public DateOnly Date { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
    public bool PublishStartTime { get; set; }
    public bool PublishEndTime { get; set; }
    public string Title { get; set; }
    /// <summary>
    /// Left null by ConvertActivity; only SetRehearseNumber sets it.
    /// </summary>
    public int? RehearseNumber { get; set; }

    public LocationInformationDto Location { get; set; }
    public ActivityTypeInformationDto ActivityType { get; set; }
    public ActivityStatusInformationDto ActivityStatus { get; set; }
    public string ArtisticNote { get; set; }
    public string TechnicalNote { get; set; }

    /// <summary>
    /// Copies scalar fields and builds the nested DTOs. The artistic note comes from
    /// EffectiveArtisticNote, while the technical note is taken as stored. Requires Location,
    /// ActivityType and ActivityStatus to be loaded.
    /// </summary>
    public static ActivityInformationDto ConvertActivity(Data.Models.Activity activity)
    {
        return new ActivityInformationDto
        {
            Date = activity.Date,
            StartTime = activity.Start,
            EndTime = activity.End,
            PublishStartTime = activity.PrintStartTime,
            PublishEndTime = activity.PrintEndTime,
            ActivityId = activity.ActivityId,
            Title = activity.Title,
            ArtisticNote = activity.EffectiveArtisticNote,
            TechnicalNote = activity.TechnicalNote,
            Location = new LocationInformationDto
            {
                LocationId = activity.LocationId,
                Name = activity.Location.Name,
                ShortName = activity.Location.ShortName,
            },
            ActivityType = new ActivityTypeInformationDto
            {
                ActivityTypeId = activity.ActivityTypeId,
                Name = activity.ActivityType.Name,
                ShortName = activity.ActivityType.ShortName,
                PrintName = activity.ActivityType.PrintName,
                ShortPrintName = activity.ActivityType.ShortPrintName,
                IsPublicEvent = activity.ActivityType.IsPublicEvent,
                BackColorHEX = ColorToHex(activity.ActivityType.BackColorColor),
                ForeColorHEX = ColorToHex(activity.ActivityType.ForeColorColor),
            },
            ActivityStatus = new ActivityStatusInformationDto
            {
                ActivityStatusId = activity.ActivityStatusId,
                Name = activity.ActivityStatus.Name,
                PrintName = activity.ActivityStatus.PrintName,
                ForeColorHEX = ColorToHex(activity.ActivityStatus.ForeColorColor),
                IsCanceled = activity.ActivityStatus.IsCanceled,
            },
        };
    }

    /// <summary>
    /// Formats a color as "#RRGGBB" in uppercase hex and drops alpha. For example, R=255, G=128,
    /// B=0 gives "#FF8000". A null color gives null.
    /// </summary>
    private static string? ColorToHex(Color? color)
    {
        if (color is null)
        {
            return null;
        }

        return $"#{color.Value.R:X2}{color.Value.G:X2}{color.Value.B:X2}";
    }
}

/// <summary>
/// Location data carried inside ActivityInformationDto.
/// </summary>
public class LocationInformationDto
{
    public int LocationId { get; set; }
    public string Name { get; set; }
    public string ShortName { get; set; }
    /// <summary>
    /// ConvertActivity does not assign this, so activities it converts carry the default value 0.
    /// </summary>
    public byte Locality { get; set; }
}

/// <summary>
/// Activity type data, including its display colors as hex strings.
/// </summary>
public class ActivityTypeInformationDto
{
    public int ActivityTypeId { get; set; }
    public string Name { get; set; }
    public string ShortName { get; set; }
    public string PrintName { get; set; }
    public string ShortPrintName { get; set; }
    /// <summary>
    /// Null when the type has no background color.
    /// </summary>
    public string? BackColorHEX { get; set; }
    public string? ForeColorHEX { get; set; }
    public bool IsPublicEvent { get; set; }
}

/// <summary>
/// Activity status data, including its cancellation flag and text color.
/// </summary>
public class ActivityStatusInformationDto
{
    public int ActivityStatusId { get; set; }
    public string Name { get; set; }
    public string PrintName { get; set; }
    public string? ForeColorHEX { get; set; }
    public bool IsCanceled { get; set; }
}
