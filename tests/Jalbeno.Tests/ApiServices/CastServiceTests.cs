/*
 * Tests the cast queries in two ways: directly against CastService over a PostgreSQL schema
 * private to this class, and through the test server's HTTP route. For the direct test,
 * InitializeAsync recreates the schema and drops every foreign key, so cast and activity rows can
 * name person ids that have no rows. That test then seeds one matching cast among several that
 * each break one rule and expects exactly that one back. The route test instead seeds into the
 * server's own database through the factory's scoped context and clears the requester's cached
 * permissions before calling.
 */
using System.Text.Json.Nodes;
using Jalbeno.ApiServer.Dispo;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.Data.Services;
using Jalbeno.Tests.Routes;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>
/// The casts of the signed-in person (api/Cast/get-my-cast, the calendar), over a schema of their own; the route
/// without a period through the test server.
/// </summary>
[Collection(ServerFactory.Collection)]
public class CastServiceTests(ServerFactory factory) : IAsyncLifetime
{
    /// <summary>
    /// Unique to this class so classes sharing the database do not collide; it is spliced unquoted
    /// into SQL and the search path, so it must stay a plain lowercase identifier.
    /// </summary>
    const string Schema = "jalbeno_test_api_cast";

    /// <summary>
    /// Taken from JALBENO_TEST_DB when set, else a local default; ExecuteAsync connects with it and
    /// no search path, so the schema name written in its SQL is what targets the test schema.
    /// </summary>
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The search path puts the test schema before public, so unqualified table names used by
    /// EnsureJalbenoSchemaAsync and by the queries resolve to the test schema.
    /// </summary>
    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public async Task InitializeAsync()
    {
        // Dropping with CASCADE first clears what an aborted earlier run left behind before the
        // schema is recreated.
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        // Must run after the schema exists and before the block below, which can only find foreign
        // keys of tables already created.
        await ctx.EnsureJalbenoSchemaAsync();
        // Without the foreign keys the rows need none of the master data (persons, statuses, groups) the query does not read.
        await ExecuteAsync($"""
            DO $$ DECLARE r record; BEGIN
              FOR r IN SELECT c.conrelid::regclass AS t, c.conname FROM pg_constraint c JOIN pg_namespace n ON n.oid = c.connamespace
                       WHERE n.nspname = '{Schema}' AND c.contype = 'f' LOOP
                EXECUTE format('ALTER TABLE %s DROP CONSTRAINT %I', r.t, r.conname);
              END LOOP;
            END $$;
            """);
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so the schema is built and dropped around every
    /// single test.
    /// </summary>
    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    /// <summary>
    /// A fresh connection for each call; a string holding several statements runs as one command.
    /// </summary>
    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }

    [Fact]
    public async Task OnlyThePersonsOwnPublicCastsInsideThePermittedSeasonAreRead()
    {
        // Captured inside the seeding context so the query runs on a second context with nothing
        // tracked.
        int expected;
        await using (var ctx = new JalbenoContext(_options))
        {
            var production = new Production { Title = "Tosca" };
            var location = new Location { Name = "Großes Haus", ShortName = "GH", NameEn = "", ShortNameEn = "", FontFormatString = "" };
            var type = new ActivityType { Name = "Vorstellung", ShortName = "V", PrintName = "V", ShortPrintName = "V", NameEn = "", ShortNameEn = "" };
            var status = new ActivityStatus { Name = "fest", PrintName = "fest" };
            var role = new Role { Name = "Tosca" };
            ctx.AddRange(production, location, type, status, role);
            await ctx.SaveChangesAsync();
            // All activities share the seeded master rows and run 19:00 to 22:00 on the given day
            // of 2026, by default in March and public.
            Activity NewActivity(int day, int month = 3, bool secret = false) => new()
            {
                ProductionId = production.ProductionId, LocationId = location.LocationId, ActivityTypeId = type.ActivityTypeId, ActivityStatusId = status.ActivityStatusId,
                Date = new DateOnly(2026, month, day), StartTime = new DateTime(2026, month, day, 19, 0, 0), EndTime = new DateTime(2026, month, day, 22, 0, 0),
                IsSecret = secret, ArtisticNote = "", TechnicalNote = "",
            };
            // Only the 5 March performance is public and inside the permitted season; 6 March is
            // secret, and 10 April lies inside the requested period but outside the season.
            var performance = NewActivity(5);
            var secretPerformance = NewActivity(6, secret: true);
            var laterPerformance = NewActivity(10, month: 4);
            ctx.AddRange(performance, secretPerformance, laterPerformance);
            await ctx.SaveChangesAsync();
            Cast NewCast(Activity a, int personId = 1, bool secret = false) => new() { ActivityId = a.ActivityId, RoleId = role.RoleId, PersonId = personId, IsSecret = secret };
            var cast = NewCast(performance);
            // Besides the expected cast: a secret cast on the public performance, public casts on
            // the secret and the April performances, and a cast of person 2; each must be filtered
            // out by one rule.
            ctx.AddRange(cast, NewCast(performance, secret: true), NewCast(secretPerformance), NewCast(laterPerformance), NewCast(performance, personId: 2));
            await ctx.SaveChangesAsync();
            expected = cast.CastId;
        }

        await using var read = new JalbenoContext(_options);
        // The season covers only March, narrower than the requested March to April period, so the
        // April cast is excluded by the permission, not by the period.
        var permissions = new UserPermissions { SeasonPeriod = new DateOnlyPeriod(new DateOnly(2026, 3, 1), new DateOnly(2026, 3, 31)) };
        var casts = await new CastService(read, null!).GetCastsForPersonAndPeriod(1, new DateOnlyPeriod(new DateOnly(2026, 3, 1), new DateOnly(2026, 4, 30)), false, permissions);

        // Assert.Single fails if any other cast came through, then the id must be the captured
        // one.
        Assert.Equal(expected, Assert.Single(casts).CastId);
    }

    [Fact]
    public async Task GetMyCastWithoutAPeriodReadsTodaysCasts()
    {
        var data = await factory.EnsureAbsenceDataAsync();
        var client = await RouteClient.SignIn(factory, ServerFactory.RequesterName);
        // Local date, matching the day the route is expected to use when no period is given.
        var today = DateOnly.FromDateTime(DateTime.Today);
        // A random six-character tag keeps names unique across runs, since these rows stay in the
        // shared database.
        var tag = "server-cast-" + Guid.NewGuid().ToString("N")[..6];
        int castId;
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // The cast belongs to the requester's linked person; PersonId!.Value throws if that
            // user has none.
            var cast = new Cast { PersonId = (await ctx.Users.SingleAsync(u => u.UserId == data.RequesterId)).PersonId!.Value, CastStatusId = 1 };
            // Built through navigation properties so SaveChanges inserts the whole graph in
            // dependency order; this database keeps its foreign keys, so every referenced row must
            // exist.
            var production = new Production { Title = tag, OriginalTitle = tag, OwnerGroupId = -1,
                Genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } }, DailyScheduleRehearsalSection = new DailyScheduleSection { Name = tag } };
            cast.Activity = new Activity { Production = production, ActivityStatusId = 1, VariantId = 0, Date = today, Location = new Location { Name = tag, ShortName = tag },
                ActivityType = new ActivityType { Name = tag, ShortName = tag }, StartTime = today.ToDateTime(new TimeOnly(19, 30)), EndTime = today.ToDateTime(new TimeOnly(22, 0)) };
            cast.Role = new Role { Name = tag, Production = production, OwnerGroupId = -1, RoleType = new RoleType { Name = tag, RoleTypeCategory = new RoleTypeCategory { Name = tag } } };
            // A one-day season on today, granted to the requester, is what should admit today's
            // activity.
            ctx.AddRange(cast, new SeasonPermission { UserId = data.RequesterId, Season = new Season { Name = tag, StartDate = today, EndDate = today } });
            await ctx.SaveChangesAsync();
            castId = cast.CastId;
            // Permissions are cached per user; removing the entry makes the next request rebuild
            // them and see the new season, which an entry cached by an earlier request would hide.
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), data.RequesterId);
        }

        // Contains rather than Single, because other casts of today may exist in the shared
        // database.
        var casts = JsonNode.Parse(await client.GetStringAsync("api/Cast/get-my-cast"))!.AsArray();
        Assert.Contains(casts, c => (int)c!["castId"]! == castId);
    }
}
