/*
 * Runs the EF Core context against a real PostgreSQL schema that the fixture drops, recreates and
 * lets the context fill, recording whether the context created the tables. The tests check schema
 * creation, the permission-based activity filter, the rehearsal numbering function,
 * case-insensitive user names and the master data cache. All tests share the one schema, so each
 * test that needs base rows creates its own set under a name of its own. Rows are written through
 * one context and read back through a fresh one, so the results come from the database and not
 * from the first context's change tracker.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.Data.Services;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.Data;

/// <summary>
/// An empty schema of its own in the test database (PostgreSQL on 127.0.0.1, jalbeno/jalbeno/jalbeno),
/// filled by JalbenoSchema and dropped after the tests.
/// </summary>
public sealed class JalbenoTestDatabase : IAsyncLifetime
{
    public const string Schema = "jalbeno_test_data";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// True when EnsureJalbenoSchemaAsync reported that it created the tables on the empty schema.
    /// </summary>
    public bool CreatedTables { get; private set; }

    public DbContextOptions<JalbenoContext> Options { get; } =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    /// <summary>
    /// Without permissions, the context is built from the options alone. With permissions, it is
    /// given them as well, and the filter test below shows that they restrict what queries return.
    /// </summary>
    public JalbenoContext NewContext(UserPermissions? permissions = null) =>
        permissions is null ? new JalbenoContext(Options) : new JalbenoContext(Options, permissions, null);

    public async Task InitializeAsync()
    {
        // Drop and create give every run an empty schema, regardless of what an earlier run left
        // behind.
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = NewContext();
        CreatedTables = await ctx.EnsureJalbenoSchemaAsync();
    }

    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}

public class JalbenoContextDatabaseTests : IClassFixture<JalbenoTestDatabase>
{
    readonly JalbenoTestDatabase _db;

    public JalbenoContextDatabaseTests(JalbenoTestDatabase db) => _db = db;

    [Fact]
    public async Task SchemaIsCreatedOnAnEmptyDatabaseWithEveryTableAndFunction()
    {
        await using var ctx = _db.NewContext();
        // Collects each table name the model maps, without duplicates; entity types that map to no
        // table give null and are skipped.
        var tables = ctx.Model.GetEntityTypes().Select(t => t.GetTableName()).Where(n => n != null).Distinct().ToList();
        // The column is aliased as Value, the name EF Core's SqlQueryRaw expects for a scalar
        // result, and the schema name is passed as a parameter.
        var existing = await ctx.Database.SqlQueryRaw<string>(
                "SELECT tablename AS \"Value\" FROM pg_tables WHERE schemaname = {0}", JalbenoTestDatabase.Schema).ToListAsync();
        var functions = await ctx.Database.SqlQueryRaw<string>(
                "SELECT p.proname AS \"Value\" FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace WHERE n.nspname = {0}",
                JalbenoTestDatabase.Schema).ToListAsync();

        Assert.True(_db.CreatedTables);
        // Except leaves the model tables that are missing from the database, so an empty result
        // means every table exists.
        Assert.Empty(tables.Except(existing));
        // Subset passes when all three function names are among the functions found in the schema.
        Assert.Subset(functions.ToHashSet(), new HashSet<string> { "GetActivityTypeRehearsalNumbers", "GetActivityPerformanceNumbers", "GetActivityPerformanceNumbersAllSeasons" });
        // The user that the Development fake login signs in is there, without a password for the real login.
        Assert.Null(Assert.Single(await ctx.Users.IgnoreQueryFilters().Where(u => u.UserName == "admin").ToListAsync()).PasswordHash);
        // A second start finds the tables and leaves them.
        Assert.False(await ctx.EnsureJalbenoSchemaAsync());
    }

    [Fact]
    public async Task ActivityFilterHidesActivitiesOutsideTheSeasonOrTheUsersGroups()
    {
        // The name argument keeps this test's master rows apart from those the other tests create
        // in the shared schema.
        var data = await CreateBaseDataAsync("filter");
        int inSeason, outsideSeason, otherGroup, userId;
        await using (var ctx = _db.NewContext())
        {
            var season = new Season { Name = "2025/26 filter", StartDate = new DateOnly(2025, 9, 1), EndDate = new DateOnly(2026, 7, 31) };
            var user = new User { UserName = "filter-user", UserType = UserType.User };
            ctx.AddRange(season, user);
            await ctx.SaveChangesAsync();
            // The user is granted the season and the activity data of the first owner group only.
            ctx.Add(new SeasonPermission { SeasonId = season.SeasonId, UserId = user.UserId });
            ctx.Add(new Jalbeno.Data.Models.Permission { UserId = user.UserId, OwnerGroupId = data.OwnerGroupId, PermissionArea = (int)ts_DataPermission.ts_PermissionArea.ActivityData });
            // Activity a lies in the season and in the permitted group. Activity b falls after the
            // season ends on 31 July 2026. Activity c lies in the season but belongs to the other
            // group's production.
            var a = NewActivity(data, data.ProductionId, new DateOnly(2025, 10, 1));
            var b = NewActivity(data, data.ProductionId, new DateOnly(2026, 8, 15));
            var c = NewActivity(data, data.OtherProductionId, new DateOnly(2025, 10, 1));
            ctx.AddRange(a, b, c);
            await ctx.SaveChangesAsync();
            (inSeason, outsideSeason, otherGroup, userId) = (a.ActivityId, b.ActivityId, c.ActivityId, user.UserId);
        }

        UserPermissions permissions;
        // The permissions are read through a plain context and then handed to a second context
        // whose queries they filter.
        await using (var ctx = _db.NewContext())
            permissions = UserPermissions.GetUserPermissions(ctx, NullLogger<UserPermissions>.Instance, userId);
        await using var userCtx = _db.NewContext(permissions);
        var ids = new[] { inSeason, outsideSeason, otherGroup };
        var visible = await userCtx.Activities.Where(n => ids.Contains(n.ActivityId)).Select(n => n.ActivityId).ToListAsync();
        // With the filters ignored, all three rows are counted, which shows the rows exist and
        // only the filter hid b and c.
        var all = await userCtx.Activities.IgnoreQueryFilters().Where(n => ids.Contains(n.ActivityId)).CountAsync();

        Assert.Equal(new[] { inSeason }, visible);
        Assert.Equal(3, all);
    }

    [Fact]
    public async Task RehearsalNumbersCountTheActivitiesOfOneTypeInDateOrder()
    {
        var data = await CreateBaseDataAsync("numbers");
        int first, second;
        await using (var ctx = _db.NewContext())
        {
            // The later activity is added first, so the expected numbers follow the dates, 3 and
            // 20 November, and not the insertion order.
            var later = NewActivity(data, data.ProductionId, new DateOnly(2025, 11, 20));
            var earlier = NewActivity(data, data.ProductionId, new DateOnly(2025, 11, 3));
            ctx.AddRange(later, earlier);
            await ctx.SaveChangesAsync();
            (first, second) = (earlier.ActivityId, later.ActivityId);
        }

        await using var read = _db.NewContext();
        // The function is asked for November. The activity on 3 November is expected as number 1
        // and the one on 20 November as number 2.
        var numbers = await read.GetActivityTypeRehearsalNumbers(new DateOnly(2025, 11, 1), new DateOnly(2025, 11, 30))
            .ToDictionaryAsync(n => n.ActivityId, n => n.RowNum);

        Assert.Equal(new Dictionary<int, long> { [first] = 1, [second] = 2 }, numbers);
    }

    [Fact]
    public async Task UserNamesCompareWithoutRegardToCase()
    {
        await using (var ctx = _db.NewContext())
        {
            ctx.Add(new User { UserName = "Case.User", UserType = UserType.User });
            await ctx.SaveChangesAsync();
        }

        await using var read = _db.NewContext();
        Assert.Equal("Case.User", await read.Users.Where(u => u.UserName == "CASE.user").Select(u => u.UserName).SingleAsync());
    }

    [Fact]
    public async Task MasterDataCacheFindsAnActivityTypeWithItsCastRules()
    {
        var data = await CreateBaseDataAsync("cache");
        await using (var ctx = _db.NewContext())
        {
            // The role type and its category are new objects, so saving the cast rule inserts them
            // as well.
            var roleType = new RoleType { Name = "cache", RoleTypeCategory = new RoleTypeCategory { Name = "cache" } };
            ctx.Add(new CastRule { ActivityTypeId = data.ActivityTypeId, RoleType = roleType });
            await ctx.SaveChangesAsync();
        }

        // The cache gets a fresh context and an empty memory cache, so the activity type cannot
        // come from this test's earlier context.
        var cache = new MasterDataCache(_db.NewContext(), new MemoryCache(new MemoryCacheOptions()));

        // Single fails unless exactly one cast rule comes with the activity type returned by the
        // cache.
        Assert.Single(cache.GetObjectByPrimaryKey<ActivityType>(data.ActivityTypeId)!.CastRules);
    }

    /// <summary>
    /// Ids of the rows that CreateBaseDataAsync inserts, handed on to NewActivity.
    /// </summary>
    record BaseData(int OwnerGroupId, int ProductionId, int OtherProductionId, int ActivityTypeId, int ActivityStatusId, int LocationId, int VariantId);

    /// <summary>The rows an activity needs: two owner groups with a production each, a numbered rehearsal type, a status, a stage and a plan variant.</summary>
    async Task<BaseData> CreateBaseDataAsync(string name)
    {
        // Rows are saved in three rounds because each round needs the generated ids of the round
        // before it: first statuses and master rows, then owner groups, then productions.
        await using var ctx = _db.NewContext();
        var status = new ActivityStatus { Name = name, PrintName = name };
        var castStatus = new CastStatus { Name = name };
        var type = new ActivityType { Name = name, ShortName = name, LfdNr = true, Category = ActivityTypeCategory.Rehearsal };
        var location = new Location { Name = name, ShortName = name };
        // The variant's range from 2000 to 2100 covers every activity date these tests use.
        var variant = new Variant { Code = name, VariantName = name, StartDate = new DateOnly(2000, 1, 1), EndDate = new DateOnly(2100, 1, 1) };
        var genre = new Genre { Name = name, MainGenre = new MainGenre { Name = name } };
        var section = new DailyScheduleSection { Name = name };
        ctx.AddRange(status, castStatus, type, location, variant, genre, section);
        await ctx.SaveChangesAsync();
        var group = new OwnerGroup { Name = name + " A", DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId };
        var other = new OwnerGroup { Name = name + " B", DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId };
        ctx.AddRange(group, other);
        await ctx.SaveChangesAsync();
        var production = new Production { Title = name, GenreId = genre.GenreId, DailyScheduleRehearsalSectionId = section.DailyScheduleSectionId, OwnerGroupId = group.OwnerGroupId };
        var otherProduction = new Production { Title = name + " B", GenreId = genre.GenreId, DailyScheduleRehearsalSectionId = section.DailyScheduleSectionId, OwnerGroupId = other.OwnerGroupId };
        ctx.AddRange(production, otherProduction);
        await ctx.SaveChangesAsync();
        return new BaseData(group.OwnerGroupId, production.ProductionId, otherProduction.ProductionId, type.ActivityTypeId, status.ActivityStatusId, location.LocationId, variant.VariantId);
    }

    /// <summary>
    /// Every activity runs from 10:00 to 13:00 on its date with the shared type, status, stage and
    /// variant; only the production and the date vary.
    /// </summary>
    static Activity NewActivity(BaseData data, int productionId, DateOnly date) => new()
    {
        ProductionId = productionId,
        ActivityTypeId = data.ActivityTypeId,
        ActivityStatusId = data.ActivityStatusId,
        LocationId = data.LocationId,
        VariantId = data.VariantId,
        Date = date,
        StartTime = date.ToDateTime(new TimeOnly(10, 0)),
        EndTime = date.ToDateTime(new TimeOnly(13, 0)),
    };
}
