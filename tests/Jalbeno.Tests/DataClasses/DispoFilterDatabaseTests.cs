/*
 * Runs the activity and cast loaders against a separate PostgreSQL schema and checks which
 * activity ids each ActivityFilter or CastFilter yields. DispoFilterTestDatabase drops and
 * rebuilds the schema with a small fixed data set once per test class. On dispose it clears
 * ts_evt's static connection and cache, then drops the schema. Each test instance points
 * ts_evt.aktConnection at the fixture's connection and clears the cache, so master data cached
 * from another schema is not served here. The TsEvtCollection keeps these tests from running
 * beside other tests that set ts_evt.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.DataClasses;

/// <summary>A schema of its own with productions 1 (playing production 2 as a part) and 3, their activities and casts.</summary>
public sealed class DispoFilterTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// The name is spliced unquoted into both the SQL and the Search Path, so it must stay a plain
    /// lower-case identifier.
    /// </summary>
    const string Schema = "jalbeno_test_dispofilters";

    /// <summary>
    /// JALBENO_TEST_DB, when set, replaces the local default server; the schema is appended to it
    /// as Search Path.
    /// </summary>
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// With the schema as search path, the loaders' unqualified table names resolve to the tables
    /// made below.
    /// </summary>
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    public async Task InitializeAsync()
    {
        // The schema may not exist yet; the script itself creates it and runs SET search_path, so
        // the CREATE TABLE statements land in it.
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        // Seed data: time flow 2 makes production 2 a child of production 1; activity 11 is a
        // performance of 1, 12 a rehearsal of 2, and 13 and 14 performances of 3, with 14 in
        // status 'Canceled'. Person 7 is cast in 11, 12 and 14, person 8 in 13. Role 2, used by
        // the cast on 12, has no name.
        await using var command = new NpgsqlCommand($"""
            DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
            CREATE TABLE "Productions" ("ProductionId" int PRIMARY KEY, "Title" text NOT NULL);
            CREATE TABLE "ProductionTimeFlows" ("ProductionTimeFlowId" int PRIMARY KEY, "ProductionId" int NOT NULL, "ChildProductionId" int NULL);
            CREATE TABLE "ActivityTypes" ("ActivityTypeId" int PRIMARY KEY, "Name" text NOT NULL, "Category" smallint NOT NULL);
            CREATE TABLE "ActivityStatus" ("ActivityStatusId" int PRIMARY KEY, "Name" text NOT NULL, "StatusType" smallint NOT NULL);
            CREATE TABLE "Activities" ("ActivityId" int PRIMARY KEY, "ProductionId" int NOT NULL, "ActivityTypeId" int NOT NULL,
                "ActivityStatusId" int NOT NULL, "StartTime" timestamp NOT NULL);
            CREATE TABLE "Roles" ("RoleId" int PRIMARY KEY, "Name" text NULL);
            CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY);
            CREATE TABLE "Casts" ("CastId" serial PRIMARY KEY, "ActivityId" int NOT NULL, "RoleId" int NOT NULL, "PersonId" int NOT NULL,
                "IsCover" boolean NOT NULL DEFAULT false, "IsCanceled" boolean NOT NULL DEFAULT false, "GroupPosition" smallint NOT NULL DEFAULT 0);
            INSERT INTO "Productions" VALUES (1, 'Evening'), (2, 'Part'), (3, 'Other');
            INSERT INTO "ProductionTimeFlows" VALUES (1, 1, NULL), (2, 1, 2);
            INSERT INTO "ActivityTypes" VALUES (1, 'Rehearsal', 800), (2, 'Performance', 2000);
            INSERT INTO "ActivityStatus" VALUES (1, 'Fixed', 15), (2, 'Canceled', -1);
            INSERT INTO "Activities" VALUES (11, 1, 2, 1, '2030-01-01 19:00'), (12, 2, 1, 1, '2030-01-02 10:00'),
                (13, 3, 2, 1, '2030-01-03 19:00'), (14, 3, 2, 2, '2030-01-04 19:00');
            INSERT INTO "Roles" VALUES (1, 'Figaro'), (2, NULL);
            INSERT INTO "Persons" VALUES (7), (8);
            INSERT INTO "Casts" ("ActivityId", "RoleId", "PersonId") VALUES (11, 1, 7), (12, 2, 7), (13, 1, 8), (14, 1, 7);
            """, connection);
        await command.ExecuteNonQueryAsync();
    }

    public async Task DisposeAsync()
    {
        // The static connection is reset before the schema goes, so no later test queries a
        // connection whose schema was dropped.
        ts_evt.aktConnection = null;
        ts_evt.ClearCache();
        // Opened without Search Path, since the schema it would name is being dropped.
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand($"DROP SCHEMA IF EXISTS {Schema} CASCADE;", connection);
        await command.ExecuteNonQueryAsync();
    }
}

[Collection(nameof(TsEvtCollection))]
public class DispoFilterDatabaseTests : IClassFixture<DispoFilterTestDatabase>
{
    readonly TsDBA _con;

    public DispoFilterDatabaseTests(DispoFilterTestDatabase db)
    {
        _con = db.Connection;
        ts_evt.aktConnection = _con;
        ts_evt.ClearCache();
    }

    /// <summary>
    /// Activities keeps the loader's order, so its expected arrays hold only if the loader returns
    /// ids ascending; CastActivities sorts, so its comparisons do not depend on row order.
    /// </summary>
    int[] Activities(ActivityFilter filter) => new ts_DataActivity_C(_con, filter).Select(n => n.ActivityId).ToArray();
    int[] CastActivities(CastFilter filter) => new ts_DataCast_C(_con, filter).Select(n => n.ActivityId).OrderBy(n => n).ToArray();

    /// <summary>
    /// Without the flag only production 1's own activity 11 is found; with it, activity 12 of child
    /// production 2 is added through the time flow row (2, 1, 2).
    /// </summary>
    [Theory]
    [InlineData(false, new[] { 11 })]
    [InlineData(true, new[] { 11, 12 })]
    public void ParentAndChildProductionsAreIncludedOnlyWhenAsked(bool include, int[] expected)
    {
        var production = new ts_DataProduction_C(_con, 1).Single();
        Assert.Equal(expected, Activities(new ActivityFilter { Production = production, IncludeParentChildProductions = include }));
    }

    [Fact]
    public void ActivityFilterPersonsSelectsTheActivitiesThePersonsAreCastIn()
    {
        // An empty Persons array is a selection of no one and yields no activities, not every
        // activity.
        Assert.Empty(Activities(new ActivityFilter { Persons = new Jalbeno.DataClasses.Personal.ts_DataPerson[0] }));
        // Person 7's activities include 14 even though its status is 'Canceled': the activity
        // filter does not drop canceled activities here.
        Assert.Equal(new[] { 11, 12, 14 }, Activities(new ActivityFilter { Persons = new[] { PersonWithId(7) } }));
    }

    [Fact]
    public void CastsOfCanceledActivitiesAreLeftOutUnlessAskedFor()
    {
        // Activity 14 is dropped by default because its status is 'Canceled'; the second call
        // brings it back.
        Assert.Equal(new[] { 11, 12 }, CastActivities(new CastFilter { Persons = new[] { PersonWithId(7) } }));
        Assert.Equal(new[] { 11, 12, 14 }, CastActivities(new CastFilter { Persons = new[] { PersonWithId(7) }, WithCanceledActivities = true }));
    }

    /// <summary>
    /// 14 is missing from every row as a canceled activity. 12 is the only rehearsal and the only
    /// cast with an unnamed role, so it shows up only with Both and WithEmptyRole.
    /// </summary>
    [Theory]
    [InlineData(ts_DataActivityType_C.ts_BaseCategorys.Performance, true, new[] { 11, 13 })]
    [InlineData(ts_DataActivityType_C.ts_BaseCategorys.Both, false, new[] { 11, 13 })]
    [InlineData(ts_DataActivityType_C.ts_BaseCategorys.Both, true, new[] { 11, 12, 13 })]
    public void CastFilterNarrowsByBaseCategoryAndNamedRoles(ts_DataActivityType_C.ts_BaseCategorys baseCategory, bool withEmptyRole, int[] expected)
        => Assert.Equal(expected, CastActivities(new CastFilter { BaseCategorys = baseCategory, WithEmptyRole = withEmptyRole }));

    /// <summary>
    /// Single throws unless the key loads exactly one person.
    /// </summary>
    Jalbeno.DataClasses.Personal.ts_DataPerson PersonWithId(int id) => new Jalbeno.DataClasses.Personal.ts_DataPerson_C(_con, id).Single();
}
