/*
 * Serves activity data from the database context as paginated lists, virtual-table pages,
 * single-activity details and production filter options. The list and the table apply the same
 * filters: variant 0 only, the chosen seasons' date ranges, the chosen productions, today onward
 * unless completed ones are requested, and activity type ids resolved from tree-node names.
 * Rehearsal numbers come from database functions run once per season and cached per number type
 * and season, then get appended to the activity type names of list items. The two nested table
 * instances share one query and differ only in their configuration.
 */
using System.Drawing;
using LazyCache;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Api.Pagination;
using Jalbeno.ApiServer.Productions;
using Jalbeno.ApiServer.Properties;
using Jalbeno.ApiServer.Settings;
using Jalbeno.ApiServer.VirtualTable;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.ApiServer.Activities;

public class ActivityService
{
    /// <summary>
    /// Selects which database numbering function GetActivityNumberDictionaryInternal calls.
    /// </summary>
    public enum ActivityNumberType { RehearsalByTypInSeason, PerformanceInSeason, PerformanceAllSeason }
    
    private readonly JalbenoContext ctx;
    private readonly IAppCache _cache;
    private readonly ActivityTable activityTable;
    private readonly TableConfig actitvityTableConfig;
    private readonly ActivityTable productionActivityTable;
    private readonly TableConfig productionActitvityTableConfig;

    public ActivityService(JalbenoContext ctx, IAppCache cache)
    {
        
        // Each table is configured with a settings key, default settings, a default sort of date
        // then startTime, and a row link in which $id stands for the row id. The configs are built
        // first because each table receives its config when it is constructed below.
        actitvityTableConfig= new(
            "Activities.ActivityTable",
            new MantineReactTableSettings()
               ,
            [
                new Sort { id = "date", desc = false },
                new Sort { id = "startTime", desc = false }
            ],
            new() { Url = "/app/activities/$id" });

        productionActitvityTableConfig = new(
            "Productions.ActivityTable",
            new MantineReactTableSettings(),
            [
                new Sort { id = "date", desc = false },
                new Sort { id = "startTime", desc = false }
            ], 
            new() { Url = "/app/activities/$id"});

        this.ctx = ctx;
        _cache = cache;
        activityTable = new(this, actitvityTableConfig);
        productionActivityTable = new(this, productionActitvityTableConfig);    
    }


    public async Task<VirtualTable<ActivityTableRow>> GetActivityTable(ActivityTableRequest request)
    {

        // An empty production filter is served by the general table, and any production filter by
        // the production table. Both run the same GetQuery and differ only in configuration.
        if (request.ProductionIds.Count == 0)
        {
            return await activityTable.GetTableAsync(request);
        }
        else
        {
            return await productionActivityTable.GetTableAsync(request);
        }
    }

    /// <summary>
    /// A null result from the helper becomes an empty list, which the queries treat as "no activity
    /// type filter".
    /// </summary>
    private static List<int> GetActivityTypeIds(List<string> nodes) => TreeViewHelper.GetAuffTypesByNames(nodes)?.Select(v => v.ActivityTypeId).ToList() ?? new();

    /// <summary>
    /// Builds one activity-id-to-number map over every season returned for the period. The first
    /// season's map is fetched, and the maps of the remaining seasons are added into it.
    /// </summary>
    public async Task<IDictionary<int, int>> GetActivityNumberDictionary(DateOnlyPeriod period, ActivityNumberType typeOfNumberType)
    {
        var seasons = await ctx.Seasons(period).ToListAsync();
        if (seasons.Count == 0)
        {
            // With no seasons there is nothing to number, and callers return early on an empty
            // map.
            return new Dictionary<int, int>(0);
        }

        var dict = await getActivityNumberDictionary(seasons[0]);

        foreach (var season in seasons.Skip(1))
        {
            dict.AddRange(await getActivityNumberDictionary(season));
        }

        return dict;

        // Cache key example: PerformanceInSeason with season 12 gives "PerformanceInSeason-12".
        // The factory uses the season's own period, not the requested one, so numbers are always
        // counted over the whole season and entries live for one minute.
        async Task<Dictionary<int, int>> getActivityNumberDictionary(Season season) =>
            await _cache.GetOrAddAsync<Dictionary<int, int>>($"{typeOfNumberType}-{season.SeasonId}",
                () => GetActivityNumberDictionaryInternal(season.Period, typeOfNumberType), TimeSpan.FromMinutes(1));
    }

    /// <summary>
    /// Each database function yields rows of ActivityId and RowNum, and RowNum is cast to int.
    /// ToDictionaryAsync throws if an activity id appears twice.
    /// </summary>
    private async Task<Dictionary<int, int>> GetActivityNumberDictionaryInternal(DateOnlyPeriod period, ActivityNumberType numberTypeType)
    {
        switch (numberTypeType)
        {
            case ActivityNumberType.RehearsalByTypInSeason:
                return await ctx.GetActivityTypeRehearsalNumbers(period.Start, period.End).ToDictionaryAsync(n => n.ActivityId, n => (int)n.RowNum);
            case ActivityNumberType.PerformanceInSeason:
                return await ctx.GetActivityPerformanceNumbers(period.Start, period.End).ToDictionaryAsync(n => n.ActivityId, n => (int)n.RowNum);
            case ActivityNumberType.PerformanceAllSeason:
                return await ctx.GetActivityPerformanceNumbersAllSeasons(period.Start, period.End).ToDictionaryAsync(n => n.ActivityId, n => (int)n.RowNum);
            default:
                // Any value outside the three enum members is rejected.
                throw new ArgumentOutOfRangeException(nameof(numberTypeType), numberTypeType, null);
        }
    }

    public async Task<PaginatedList<ActivityListItem>> GetActivityList(ActivityListRequest request)
    {
        // Still an unexecuted query here. It is embedded as a subquery in the activity filter
        // below, and it is queried again for the numbering period.
        var seasons = ctx.Seasons.Where(v => request.SeasonIds.Any(seasonId => v.SeasonId == seasonId));
        
        var activtiyTypeIds = GetActivityTypeIds(request.ActivityTypeNodes);


        // Each "Count == 0 ||" clause turns an empty filter list into "no restriction". When
        // ShowCompleted is false, only activities dated today or later by the server's local date
        // remain.
        var activityTable = ctx.Activities
           .Where(v => v.VariantId == 0)
           .Where(v => seasons.Count() == 0 || seasons.Any(season => v.Date >= season.StartDate && v.Date <= season.EndDate))
           .Where(v => request.ProductionIds.Count == 0 || request.ProductionIds.Contains(v.ProductionId))
           .Where(v => request.ShowCompleted || v.Date >= DateOnly.FromDateTime(DateTime.Today))
           .Where(v => activtiyTypeIds.Count == 0 || activtiyTypeIds.Contains(v.ActivityTypeId));

        // Rows are sorted by date and then start time before paging. For plan-container
        // productions the title shows the artistic note (empty if null). Activity type colours are
        // converted from Win32 values to ARGB and then to "#" hex, while the status colour is
        // passed straight to GetHexColor.
        var resultData = await PaginatedList<ActivityListItem>.CreateAsync(activityTable
            .OrderBy(v => v.Date)
            .ThenBy(v => v.StartTime)
            .Select(v => new ActivityListItem
            {
                Id = v.ActivityId,
                Date = v.Date,
                TimePeriod = new TimePeriod { Start = v.StartTime, End = v.EndTime },
                Title = new ProductionTitle { Text = v.Production.ProductionType == ts_DataProduction.PlanContainer ? v.ArtisticNote ?? ""  : v.Production.Title, isPerformance = v.ActivityType.IsPerformance} ,
                Location = v.Location.Name,
                ActivityType = new ActivityTypeDto { Name = v.ActivityType.Name, BackColor = (v.ActivityType.BackColor.HasValue)? GetHexColor(ColorTranslator.FromWin32(v.ActivityType.BackColor.Value).ToArgb()):null,  ForeColor = (v.ActivityType.ForeColor.HasValue)? GetHexColor(ColorTranslator.FromWin32(v.ActivityType.ForeColor.Value).ToArgb()):null },
                Status = new StatusDto { Name = v.ActivityStatus.PrintName, Color = GetHexColor(v.ActivityStatus.ForeColor) },
            })
            .AsSplitQuery()
            .AsNoTracking(), request.Page, request.PageSize);
            

        // With seasons selected, numbering covers the earliest season start to the latest season
        // end. Otherwise SetRehearseNumber derives a period from the items on the current page.
        if (seasons.Any())
        {
            await SetRehearseNumber(resultData.Items, new DateOnlyPeriod(seasons.Min(n => n.StartDate), seasons.Max(n => n.EndDate)));
        }
        else
        {
            await SetRehearseNumber(resultData.Items);
        }
        
        return resultData;
    }

    /// <summary>
    /// Only the current page's items get numbered, and they are changed in place.
    /// </summary>
    private async Task SetRehearseNumber(IEnumerable<ActivityListItem> activities, DateOnlyPeriod? period = null)
    {
        if(!activities.Any()) return;
        // Without a given period, one is built from the latest item date and 1.
        period ??= new (activities.Max(n => n.Date), 1);
        var activityNumberDict = await GetActivityNumberDictionary(period!.Value, ActivityNumberType.RehearsalByTypInSeason);
        if(activityNumberDict.Count == 0) return;

        // Items without an entry in the map keep their plain names. Numbered items get
        // RehearseNumber set, and the number is appended with AddWithSpace to both ShortName and
        // Name, for example number 3 on type Name "X".
        activities.ForEach(n =>
        {
            if (activityNumberDict.TryGetValue(n.Id, out var number))
            {
                n.RehearseNumber = number;
                n.ActivityType.ShortName = n.ActivityType.ShortName.AddWithSpace(number.ToString());
                n.ActivityType.Name = n.ActivityType.Name.AddWithSpace(number.ToString());
            }
        });

    }

    /// <summary>
    /// Returns the production title, or null when no activity has that id.
    /// </summary>
    public async Task<string> GetActivityName(int activityId) =>
        await ctx.Activities.Where(v => v.ActivityId == activityId)
            .Select(v => v.Production.Title).FirstOrDefaultAsync();
    

    /// <summary>
    /// Projects a single activity into the details DTO. The title and colour rules match the list,
    /// and the production field data is added through GetActivityFields. Returns null when the id
    /// is not found.
    /// </summary>
    public async Task<ActivityDetailsDto> GetActivityDetails(int activityId)
    {
        var result = await ctx.Activities.Include(v => v.ActivityProductionFieldData).ThenInclude(v => v.ProductionFieldType).Select(v => new ActivityDetailsDto()
            {
                Id = v.ActivityId,
                Title =
                    new ProductionTitle
                    {
                        Text = v.Production.ProductionType == ts_DataProduction.PlanContainer ? v.ArtisticNote ?? "" : v.Production.Title,
                        isPerformance = v.ActivityType.IsPerformance
                    },
                Location = v.Location.Name,
                LocationShort = v.Location.ShortName,
                ActivityType = new ActivityTypeDto()
                {
                    Name = v.ActivityType.Name,
                    ShortName = v.ActivityType.ShortName,
                    BackColor = (v.ActivityType.BackColor.HasValue)? GetHexColor(ColorTranslator.FromWin32(v.ActivityType.BackColor.Value).ToArgb()):null,
                    ForeColor = (v.ActivityType.ForeColor.HasValue)? GetHexColor(ColorTranslator.FromWin32(v.ActivityType.ForeColor.Value).ToArgb()):null
                },
                Date = v.Date,
                TimePeriod = new() { Start = v.StartTime, End = v.EndTime },
                TechnicalNote = v.TechnicalNote,
                ArtisticNote = v.ArtisticNote,
                Status = new StatusDto { Name = v.ActivityStatus.PrintName, Color = GetHexColor(v.ActivityStatus.ForeColor) },
                ActivityFields = GetActivityFields(v.ActivityProductionFieldData)
            }
        ).AsSplitQuery().AsNoTracking().FirstOrDefaultAsync(v => v.Id == activityId);
        return result;
    }

    /// <summary>
    /// Fields are ordered by SortInSection and materialized, then filtered with
    /// ShowOnActivityMainPage and mapped to label, text value and data type.
    /// </summary>
    private static List<ActivityField> GetActivityFields(IEnumerable<ActivityProductionFieldData> fieldData) => fieldData.OrderBy(v => v.ProductionFieldType.SortInSection).ToList()
        .Where(ShowOnActivityMainPage)
        .Select(v => new ActivityField
        {
            Label = v.ProductionFieldType.Name,
            Value = v.TextValue,
            Type = v.ProductionFieldType.DataType
        }).ToList();

    /// <summary>
    /// A field is shown only if it belongs to the activity page and its visibility is either
    /// OnlyActivityPage or OnPublicOutput. Any other visibility hides it.
    /// </summary>
    private static bool ShowOnActivityMainPage(ActivityProductionFieldData productionFieldData)
    {
        return productionFieldData.ProductionFieldType.ShowOnPage == ts_DataProductionFieldTypes.ShowOnProductionFieldPage.ActivityPage && 
               (productionFieldData.ProductionFieldType.IsVisibleIn == ts_DataProductionFieldTypes.FieldVisibility.OnlyActivityPage ||
                productionFieldData.ProductionFieldType.IsVisibleIn == ts_DataProductionFieldTypes.FieldVisibility.OnPublicOutput);
    }

    /// <summary>
    /// Null stays null. Any other value is read as an ARGB int and formatted as "#" followed by
    /// GetHexValue.
    /// </summary>
    private static string? GetHexColor(int? color) => color == null ? null : "#" + Color.FromArgb((int)color).GetHexValue();


    /// <summary>
    /// Offers only productions with a positive id and at least one activity. When seasons are
    /// given, the production must also be linked to one of them, and an empty list means all
    /// seasons. Results are sorted by title, and the id is sent as a string value.
    /// </summary>
    public async Task<List<ProductionFilterItem>> GetProductionFilterItems(List<int> seasonIds)
    {
        var result = await ctx.Productions
           .Where(v => v.ProductionId > 0 && v.Activities.Any() &&
                       (seasonIds.Count == 0 || v.ProductionInSeasons.Any(season => seasonIds.Contains(season.SeasonId))))
           .OrderBy(v => v.Title)
           .Select(v => new ProductionFilterItem { Value = v.ProductionId.ToString(), Label = v.Title })
           .AsNoTracking().AsSplitQuery().ToListAsync();
        return result;
    }

    /// <summary>
    /// Supplies the column set, permission filter and base query that VirtualTableBase uses to
    /// produce table pages. It reaches the database through the owning service.
    /// </summary>
    private class ActivityTable : VirtualTableBase<ActivityTableRow, ActivityTableRequest>
    {
        private readonly ActivityService service;

        public ActivityTable(ActivityService service, 
                             TableConfig config) : base(config)
        {
            this.service = service;
        }
        protected override List<ColumnDefinition> GetColumns(System.Globalization.CultureInfo request)
        {
            // Headers are localized by setting the shared resource culture before the header
            // strings are read.
            Resources.Culture = request;
            // Accessor keys must match the camelCase property names of ActivityTableRow and the
            // sort ids in the table configs. Filtering is off for both time columns, and only
            // startTime renders as a time.
            var result = new List<ColumnDefinition>
            {
                new() { AccessorKey = "id", Header = "ID" },
                new() { AccessorKey = "date", Header = Resources.Date, FilterVariant = FilterVariant.date },
                new() { AccessorKey = "startTime", Header = Resources.StartTime ,EnableColumnFilter = false, RenderType=RenderType.TimeOnly},
                new() { AccessorKey = "endTime", Header = Resources.EndTime ,EnableColumnFilter = false},
                new() { AccessorKey = "title", Header = Resources.Title },
                new() { AccessorKey = "performanceStage", Header = Resources.Stage },
                new() { AccessorKey = "activityType", Header = Resources.ActivityType },
                new() { AccessorKey = "artisticNote", Header = Resources.ArtisticNote },
                new() { AccessorKey = "technicalNote", Header = Resources.TechnicalNote },
                new() { AccessorKey = "status", Header = Resources.Status }
            };


            return result;
        }


        /// <summary>
        /// Every row passes unchanged.
        /// </summary>
        protected override List<ActivityTableRow> PermissionFilter(List<ActivityTableRow> data) => data;
        

        /// <summary>
        /// Uses the same filters as GetActivityList but does no ordering or rehearsal numbering.
        /// The activity type column is just the type name.
        /// </summary>
        protected override IQueryable<ActivityTableRow> GetQuery(ActivityTableRequest request)
        {
            var seasons = service.ctx.Seasons.Where(v => request.SeasonIds.Any(seasonId => v.SeasonId == seasonId));
            var activityTypeIds = GetActivityTypeIds(request.ActivityTypeNodes);

            var activityTable = service.ctx.Activities.Where(v=> v.VariantId == 0)
               .Where(v => request.ProductionIds.Count == 0 || request.ProductionIds.Contains(v.ProductionId))
               .Where(v => seasons.Count() == 0 || seasons.Any(season => v.Date >= season.StartDate && v.Date <= season.EndDate))
               .Where(v => request.ShowCompleted || v.Date >= DateOnly.FromDateTime(DateTime.Today))
               .Where(v => activityTypeIds.Count == 0 || activityTypeIds.Contains(v.ActivityTypeId));

            return activityTable
               .Select(v => new ActivityTableRow()
               {
                   Id = v.ActivityId,
                   Date = v.Date,
                   StartTime = v.StartTime,
                   EndTime = v.EndTime,
                   Title = new ProductionTitle { Text = v.Production.ProductionType == ts_DataProduction.PlanContainer? v.ArtisticNote ?? "": v.Production.Title, isPerformance = v.ActivityType.IsPerformance },
                   PerformanceStage = v.Location.Name,
                   ActivityType = v.ActivityType.Name,
                   ArtisticNote = v.ArtisticNote,
                   TechnicalNote = v.TechnicalNote,
                   Status = new StatusDto { Name = v.ActivityStatus.PrintName, Color = GetHexColor(v.ActivityStatus.ForeColor) },
               })
               .AsNoTracking().AsSplitQuery();
        }
    }
}
