/*
 * Checks the legacy collections' filter rules against a real PostgreSQL database.
 * ExportTestDatabase, used as a class fixture, recreates a dedicated schema before the tests,
 * fills it with a few tables and fixed rows, and drops it afterwards. Its TsDBA connection has its
 * search path set to that schema. Each test builds a filter, loads the matching collection through
 * that connection and compares the selected ids with the ones the seeded rows should yield.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.Export;

/// <summary>A schema of its own with the tables (as the EF model names them) whose rows the exports select.</summary>
public sealed class ExportTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// Setup drops and recreates this schema, so leftovers from an earlier run are removed and the
    /// fixture's tables stay apart from the rest of the database.
    /// </summary>
    public const string Schema = "jalbeno_test_export";

    /// <summary>
    /// The server connection string comes from JALBENO_TEST_DB when that variable is set; otherwise
    /// the local default below is used.
    /// </summary>
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The search path makes the unqualified table names in the legacy queries resolve to the test
    /// schema.
    /// </summary>
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    public async Task InitializeAsync()
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        // Seed: production 3 has type 8, and production 4 sits only in season 11; activity 2 links
        // to activity 1 as its sub-activity; roles 1, 2 and 3 have press sorts 10, 0 and 999, with
        // one cast of each on activity 1.
        await using var command = new NpgsqlCommand($"""
            DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
            CREATE TABLE "Productions" ("ProductionId" int PRIMARY KEY, "Title" text NOT NULL, "ProductionType" smallint NOT NULL, "InactiveDate" date NULL);
            CREATE TABLE "Seasons" ("SeasonId" int PRIMARY KEY, "Name" text NULL, "StartDate" date NOT NULL, "EndDate" date NOT NULL);
            CREATE TABLE "ProductionInSeasons" ("ProductionInSeasonId" int PRIMARY KEY, "ProductionId" int NOT NULL, "SeasonId" int NOT NULL);
            CREATE TABLE "Activities" ("ActivityId" int PRIMARY KEY, "ProductionId" int NOT NULL, "StartTime" timestamp NOT NULL, "LinkedActivityId" int NULL);
            CREATE TABLE "Roles" ("RoleId" int PRIMARY KEY, "PresseSort" smallint NOT NULL);
            CREATE TABLE "Casts" ("CastId" int PRIMARY KEY, "ActivityId" int NOT NULL, "RoleId" int NOT NULL, "GroupPosition" smallint NOT NULL DEFAULT 0,
                "IsCover" boolean NOT NULL DEFAULT false, "IsCanceled" boolean NOT NULL DEFAULT false);
            INSERT INTO "Productions" VALUES (1, 'Tosca', 0, NULL), (2, 'Carmen', 0, NULL), (3, 'Platzhalter', 8, NULL), (4, 'Aida', 0, NULL);
            INSERT INTO "Seasons" VALUES (10, '2030/31', '2030-08-01', '2031-07-31'), (11, '2031/32', '2031-08-01', '2032-07-31');
            INSERT INTO "ProductionInSeasons" VALUES (1, 1, 10), (2, 2, 10), (3, 3, 10), (4, 4, 11);
            INSERT INTO "Activities" VALUES (1, 1, '2030-10-10 19:30', NULL), (2, 1, '2030-10-10 19:00', 1), (3, 2, '2030-10-11 19:30', NULL);
            INSERT INTO "Roles" VALUES (1, 10), (2, 0), (3, 999);
            INSERT INTO "Casts" ("CastId", "ActivityId", "RoleId") VALUES (1, 1, 1), (2, 1, 2), (3, 1, 3);
            """, connection);
        // One command runs the whole batch, so the drop, create and inserts happen in this order
        // on a single connection.
        await command.ExecuteNonQueryAsync();
    }

    public async Task DisposeAsync()
    {
        // Teardown connects without the search path, since the schema that path would name is the
        // one being dropped.
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand($"DROP SCHEMA IF EXISTS {Schema} CASCADE;", connection);
        await command.ExecuteNonQueryAsync();
    }
}

/// <summary>The filter rules that decide which productions, activities and casts an export holds.</summary>
public class ExportRowRulesDatabaseTests(ExportTestDatabase db) : IClassFixture<ExportTestDatabase>
{
    /// <summary>
    /// Loads the productions that match a filter and returns their ids sorted, so the assertions do
    /// not depend on query order.
    /// </summary>
    private int[] Productions(ProductionFilter filter) => new ts_DataProduction_C(db.Connection, filter).Select(p => p.ProductionId).Order().ToArray();

    [Fact]
    // The productions of the season; the parts already written are left out, the plan containers ("Joker") only
    // without WithJoker, and with web publishing none, as the schema keeps no web-publish flag.
    public void ProductionsOfTheSeasonsWithoutExcludedPartsJokersAndUnpublished()
    {
        // Season 10 holds productions 1, 2 and 3; production 4 belongs to season 11 only, so none
        // of these filters returns it.
        var season = new ts_DataSeason_C(db.Connection, 10);
        Assert.Equal(new[] { 1, 2, 3 }, Productions(new ProductionFilter { Seasons = season, NoRehearsalSeason = true, WithJoker = true }));
        // Excluding "2, 4" removes Carmen, and WithJoker false removes production 3, the type-8
        // placeholder, which leaves only Tosca.
        Assert.Equal(new[] { 1 }, Productions(new ProductionFilter { Seasons = season, ExcludeProductionIds = "2, 4", WithJoker = false }));
        Assert.Empty(Productions(new ProductionFilter { Seasons = season, FilterByPublishInWeb = true }));
    }

    [Fact]
    // Main activities only when sub-activities are switched off; the sub-activities of given parents otherwise.
    public void SubActivitiesAreLeftOutOrReadForTheirParents()
    {
        int[] Load(ActivityFilter f) => new ts_DataActivity_C(db.Connection, f).Select(a => a.ActivityId).Order().ToArray();
        // Activity 2 has LinkedActivityId 1, so with sub-activities switched off only activities 1
        // and 3 remain.
        Assert.Equal(new[] { 1, 3 }, Load(new ActivityFilter { WithSubActivities = false }));
        // With activity 1 as the parent, only activity 2 is returned, the one row whose
        // LinkedActivityId is 1.
        Assert.Equal(new[] { 2 }, Load(new ActivityFilter { ParentActivities = new ts_DataActivity_C(db.Connection, 1) }));
    }

    /// <summary>
    /// Activity 1 has casts for press sorts 10, 0 and 999, so only cast 1, the cast of the role
    /// with press sort 10, passes OnlyPublic.
    /// </summary>
    [Fact]
    // Only casts of published roles: a press sort neither 0 nor 999.
    public void OnlyPublicCastsAreThoseOfPublishedRoles() =>
        Assert.Equal(new[] { 1 }, new ts_DataCast_C(db.Connection, new CastFilter { ActivityId = 1, OnlyPublic = true }).Select(c => c.CastId).ToArray());
}
