/*
 * Serves production data to the API as paginated lists, a virtual table, details, season filters
 * and per-user roles-table settings, most of it limited to owner groups the current user is
 * authorised for in the Production permission area. The constructor builds the table configuration
 * and default roles-table settings, then passes itself to the nested ProductionTable so its
 * queries reuse this service's context and permission filter. Methods that take a production id
 * mostly call CheckPermissions first and throw ForbiddenException when the production's owner
 * group is not authorised. Queries run through one EF Core context and are projected into DTOs.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Api.Pagination;
using Jalbeno.ApiServer.Properties;
using Jalbeno.ApiServer.Settings;
using Jalbeno.ApiServer.VirtualTable;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using static Jalbeno.DataClasses.ts_DataProductionFieldTypes;

namespace Jalbeno.ApiServer.Productions
{
  public class ProductionService
  {
    private readonly JalbenoContext ctx;
    private readonly UserPermissions permissions;
    private readonly ProductionTable productionTable;
    private readonly TableConfig tableConfig;
    /// <summary>
    /// Reads and writes the current user's roles-table setting under the key passed in the
    /// constructor.
    /// </summary>
    private readonly SettingsAdapter service;
    /// <summary>
    /// Fallback roles-table settings: stored for a user who has none, and never stored when a user
    /// submits settings equal to them.
    /// </summary>
    private readonly MantineReactTableSettings defaultSettings;

    public ProductionService(JalbenoContext ctx, UserPermissions permissions)
    {
      // The table sorts by title ascending by default, and a row links to a production URL whose
      // $id placeholder stands for the row id.
      tableConfig = new TableConfig(nameof(ProductionTable), new MantineReactTableSettings(),
        new List<Sort> { new() { id = nameof(ProductionListDto.Title), desc = false } },
        new NavToAction { Url = "/app/productions/$id" });
      service = new SettingsAdapter("Productions.RolesTable");
      // Each of the twelve listed keys maps to false; the remaining constructor arguments are
      // passed through as they stand.
      defaultSettings = new(new Dictionary<string, bool>
      {
        ["RoleId"] = false,
        ["Amount"] = false,
        ["Note"] = false,
        ["PrintStatus"] = false,
        ["MaskTime"] = false,
        ["Publish"] = false,
        ["Qualifications"] = false,
        ["ShortName"] = false,
        ["SeasonNote"] = false,
        ["MaskDuration"] = false,
        ["CleanUpMinutes"] = false,
        ["AutomaticCast"] = false,
      }, new(), [], "md");

      this.ctx = ctx;
      this.permissions = permissions;
      // The table keeps a reference to this service, so its queries read ctx and permissions
      // through it.
      productionTable = new ProductionTable(this, tableConfig);
    }

    private async Task<Production?> GetProduction(int productionId)
      => await ctx.Productions.FirstOrDefaultAsync(v => v.ProductionId == productionId);

    /// <summary>
    /// Item1 of each authorised group tuple is the owner group id compared against OwnerGroupId.
    /// </summary>
    private IEnumerable<int> GetAuthorizedProductionOwnerGroupIds()
      => permissions.GetAuthorisedGroups(ts_DataPermission.ts_PermissionArea.Production).Select(v => v.Item1);

    private IEnumerable<int> GetAuthorizedRoleOwnerGroupIds()
      => permissions.GetAuthorisedGroups(ts_DataPermission.ts_PermissionArea.Roles).Select(v => v.Item1);

    /// <summary>
    /// A production id that matches no row passes without an exception; callers then get null or
    /// fail when they read the missing row.
    /// </summary>
    private async Task CheckPermissions(int productionId)
    {
      var production = await GetProduction(productionId);
      if (production == null) return;
      if (!GetAuthorizedProductionOwnerGroupIds().Any(v => v == production.OwnerGroupId))
        throw new ForbiddenException();
    }

    /// <summary>
    /// Returns an unexecuted query of rows with ProductionType.Production only; a null or empty
    /// seasonIds list applies no season filter, while for example [3, 5] keeps productions linked
    /// to season 3 or 5.
    /// </summary>
    public IQueryable<Production> GetProductionsWithPermissions(List<int>? seasonIds)
    {
      var authorizedGroups = permissions
        .GetAuthorisedGroups(ts_DataPermission.ts_PermissionArea.Production).Select(v => v.Item1);

      var query = ctx.Productions
        .Where(v => authorizedGroups.Any(x => x == v.OwnerGroupId) && v.ProductionType == (byte)ProductionType.Production);

      if (seasonIds is { Count: > 0 })
        query = query.Where(v => v.ProductionInSeasons.Any(y => seasonIds.Any(x => x == y.SeasonId)));

      return query;
    }

    public async Task<PaginatedList<ProductionListDto>> GetList(ProductionListRequest request)
    {
      // The group ids are materialised into a list so the database query is given a fixed
      // collection.
      var authorizedGroups = GetAuthorizedProductionOwnerGroupIds().ToList();
      // Unlike GetProductionsWithPermissions, this list does not filter by production type; an
      // empty SeasonIds list leaves all authorised productions in, ordered by title before paging.
      var list = ctx.Productions
        .Include(v => v.ProductionInSeasons)!.ThenInclude(v => v.Season)
        .Where(v => authorizedGroups.Any(x => x == v.OwnerGroupId))
        .Where(v => request.SeasonIds.Count == 0
                    || v.ProductionInSeasons!.Any(x => request.SeasonIds.Contains(x.SeasonId)))
        .OrderBy(v => v.Title)
        .Select(v => new ProductionListDto { ProductionId = v.ProductionId, Title = v.Title });
      return await PaginatedList<ProductionListDto>.CreateAsync(list, request.Page, request.PageSize);
    }

    public async Task<VirtualTable<ProductionTableRow>> GetTable(ProductionTableRequest request)
      => await productionTable.GetTableAsync(request);

    public async Task<string> GetTitle(int productionId)
    {
      await CheckPermissions(productionId);
      // Reads the production again after the check and dereferences it without a null test.
      return (await ctx.Productions.FirstOrDefaultAsync(v => v.ProductionId == productionId))!.Title;
    }

    public async Task<ProductionDetailsDto?> GetDetails(int productionId)
    {
      await CheckPermissions(productionId);
      // AsSplitQuery loads the included field data with a separate SQL statement; the result is
      // null when no production has the id.
      return await ctx.Productions
        .Include(v => v.ProductionFieldData)!.ThenInclude(v => v.ProductionFieldType)
        .Select(v => new ProductionDetailsDto
        {
          ProductionId = v.ProductionId,
          Title = v.Title,
          OriginalTitle = v.OriginalTitle,
          Genre = v.Genre.Name,
          PremiereDate = v.PremiereDate,
          DailySheduleRehearsalSection = v.DailyScheduleRehearsalSection.Name,
          PerformanceStage = v.PerformanceStage.Name,
          DefaultPerformanceStart = TimeOnly.FromDateTime(v.DefaultPerformaceStartTime),
          DefaultPerformanceDuration = TimeOnly.FromDateTime(v.DefaultPerformaceDuration),
          IsInactiv = v.IsInactiv,
          InactivDate = v.InactiveDate == new DateOnly(1900, 1, 1) ? null : v.InactiveDate,
          ProductionFields = GetProductionFields(v.ProductionFieldData)
        }).AsSplitQuery()
        .AsNoTracking()
        .FirstOrDefaultAsync(v => v.ProductionId == productionId);
    }

    public async Task<List<OwnerGroupDto>> GetAuthorizedOwnerGroups(int productionId)
    {
      // Keeps groups that own at least one role in this production and whose id is authorised in
      // the Production area, not the Roles area.
      return await ctx.OwnerGroups
        .Where(v => v.Roles!.Any(v => v.ProductionId == productionId)) //Laute Produktion
        .Where(v => GetAuthorizedProductionOwnerGroupIds().Any(x => x == v.OwnerGroupId))
        .Select(v => new OwnerGroupDto { OwnerGroupId = v.OwnerGroupId, Name = v.Name })
        .ToListAsync();
    }

    /// <summary>
    /// Lists the production's seasons ordered by season start, with the season id as a string
    /// value; no permission check runs here.
    /// </summary>
    public async Task<List<SeasonFilterItem>> GetProductionSeasons(int productionId)
      => await ctx.ProductionInSeasons
        .Where(v => v.ProductionId == productionId)
        .OrderBy(n => n.Season.StartDate)
        .Select(v => new SeasonFilterItem { Value = v.SeasonId.ToString(), Label = v.Season.Name })
        .ToListAsync();

    /// <summary>
    /// On first use the defaults are stored for the user, so later calls read them from the
    /// adapter.
    /// </summary>
    public MantineReactTableSettings GetRolesTableSettings()
    {
      var tableSetting = service.GetUserSetting();
      if (tableSetting == null)
      {
        tableSetting = defaultSettings;
        service.SetUserSetting(tableSetting);
      }

      return tableSetting;
    }

    /// <summary>
    /// Nothing is written when the submitted settings equal the defaults or the stored value.
    /// </summary>
    public void SetRolesTableSettings(MantineReactTableSettings settings)
    {
      var current = service.GetUserSetting();
      if (settings.Equals(defaultSettings) || settings.Equals(current))
        return;

      service.SetUserSetting(settings);
    }

    /// <summary>
    /// Offers every season ordered by start date; the default value is a one-element list such as
    /// [7] when a default season exists, otherwise null.
    /// </summary>
    public async Task<SeasonFilterDto> GetSeasonFilter()
    {
      var seasons = await ctx.Seasons
        .OrderBy(v => v.StartDate)
        .Select(v => new SeasonFilterItem { Value = v.SeasonId.ToString(), Label = v.Name })
        .ToListAsync();
      var season = await ctx.GetDefaultSeason();

      return new SeasonFilterDto { Data = seasons, DefaultValue = season == null ? null : [season.SeasonId] };
    }

    /// <summary>
    /// Turns selected genre tree node names into genre ids, returning an empty list when the helper
    /// finds none or returns null.
    /// </summary>
    private List<int> GetGenreIdsFromTree(List<string> genreNodes)
    {
      var genres = TreeViewHelper.GetGenresByNames(genreNodes);

      return genres?.Select(v => v.GenreId).ToList() ?? [];
    }

    /// <summary>
    /// Builds the productions virtual table from the service's permission-filtered query.
    /// </summary>
    private class ProductionTable(ProductionService service, TableConfig tableConfig)
      : VirtualTableBase<ProductionTableRow, ProductionTableRequest>(tableConfig)
    {
      /// <summary>
      /// The field types that get a column, in column order; each row's field values are read through the same query.
      /// </summary>
      private IQueryable<ProductionFieldType> ColumnFieldTypes => service.ctx.ProductionFieldTypes
          .Where(n => n.IsVisibleIn != FieldVisibility.Activity && n.DataType != ProductionFieldTypeDataType.Bool
                                                                 && n.DataType !=
                                                                 ProductionFieldTypeDataType.Document)
          .OrderBy(v => v.SortInSection);

      /// <summary>
      /// Fixed columns come first, then one column per entry of ColumnFieldTypes in the same order.
      /// </summary>
      protected override List<ColumnDefinition> GetColumns(System.Globalization.CultureInfo culture)
      {
        var productionFieldType = ColumnFieldTypes.ToList();

        // Resources.Culture is static, so this also changes the culture for any later resource
        // lookups.
        Resources.Culture = culture;
        var columns = new List<ColumnDefinition>
        {
          new() { AccessorKey = "id", Header = "ID" },
          new() { AccessorKey = "title", Header = Resources.Title },
          new() { AccessorKey = "originalTitle", Header = Resources.OriginalTitle },
          new()
          {
            AccessorKey = "genre", Header = Resources.Genre,
            FilterVariant = FilterVariant.autocomplete
          },
          new()
          {
            AccessorKey = "isInactiv", Header = Resources.Played,
            FilterVariant = FilterVariant.checkbox
          },
          new()
          {
            AccessorKey = "premiere", Header = Resources.Premiere,
            FilterVariant = FilterVariant.date
          },
          new() { AccessorKey = "stage", Header = Resources.Stage },
          new() { AccessorKey = "work", Header = Resources.Work }
        };
        // With three field types the accessors are productionFields.0, productionFields.1 and
        // productionFields.2, matching the index of each value in a row's ProductionFields list;
        // these columns cannot be filtered or sorted.
        for (var i = 0; i < productionFieldType.Count; i++)
          columns.Add(new ColumnDefinition
          {
            AccessorKey = $"productionFields.{i}", Header = productionFieldType[i].Name,
            EnableColumnFilter = false, EnableSorting = false
          });

        return columns;
      }

      /// <summary>
      /// An empty genre id list means no genre filter; a production counts as inactive when its
      /// inactive date is set and not later than today.
      /// </summary>
      protected override IQueryable<ProductionTableRow> GetQuery(ProductionTableRequest request)
      {
        var genreIds = service.GetGenreIdsFromTree(request.GenreTreeNodes);
        var productions = service.GetProductionsWithPermissions(request.SeasonIds)
          .Where(v => genreIds.Count == 0 || genreIds.Contains(v.GenreId))
          .OrderBy(n => n.Title)
          .Select(v => new ProductionTableRow
          {
            Id = v.ProductionId,
            Title = v.Title,
            OriginalTitle = v.OriginalTitle,
            Genre = v.Genre.Name,
            IsInactiv = v.InactiveDate.HasValue && v.InactiveDate.Value <= DateOnly.FromDateTime(DateTime.Now),


            Premiere = service.ctx.Activities.OrderBy(v => v.Date)
              .Where(x =>
                v.ProductionId == x.ProductionId && x.ActivityType.Category == ActivityCategory.Perfomance)
              .Select(v => v.Date).First(),

            Stage = v.PerformanceStage.Name,
            Work = v.WorkVersion!.Work.Title,

            ProductionFields = ColumnFieldTypes
              .Select(y => y.ProductionFieldData!
                .FirstOrDefault(x => x.ProductionId == v.ProductionId)!
                .TextValue).ToList()
          });

        // Split query execution keeps the per-row subqueries for premiere and field values apart
        // from the main row query.
        return productions.AsSplitQuery();
      }
    }

    /// <summary>
    /// Sorts field data by the field type's section order, keeps the entries ShowOnActivityMainPage
    /// accepts and maps each to a label, text value and data type.
    /// </summary>
    private static List<ProductionField> GetProductionFields(IEnumerable<ProductionFieldData> fieldData)
      => fieldData.OrderBy(v => v.ProductionFieldType.SortInSection).ToList()
        .Where(ShowOnActivityMainPage)
        .Select(v => new ProductionField
        {
          Label = v.ProductionFieldType.Name,
          Value = v.TextValue,
          Type = v.ProductionFieldType.DataType
        }).ToList();

    /// <summary>
    /// Accepts a field only when its type is shown on the Regie page and is visible in the
    /// Production or Both scope.
    /// </summary>
    private static bool ShowOnActivityMainPage(ProductionFieldData productionFieldData)
      => productionFieldData.ProductionFieldType.ShowOnPage == ShowOnProductionFieldPage.Regie &&
         (productionFieldData.ProductionFieldType.IsVisibleIn == FieldVisibility.Production ||
          productionFieldData.ProductionFieldType.IsVisibleIn == FieldVisibility.Both);

    /// <summary>
    /// Loads every production with its seasons, then filters in memory to productions with at least
    /// one season whose period overlaps start to end.
    /// </summary>
    public async Task<List<SimpleProduction>> GetProductionsInPeriodAsync(DateOnly start, DateOnly end)
    {
      var period = new DateOnlyPeriod(start, end);
      var productions = await ctx.Productions
        .Include(v => v.ProductionInSeasons)!.ThenInclude(v => v.Season)
        .ToListAsync();

      return productions
        .Where(v => v.ProductionInSeasons!.Any(a => a.Season.Period.OverlapsWith(period)))
        .Select(v => new SimpleProduction(v.ProductionId, v.Title)).ToList();
    }
  }
}
