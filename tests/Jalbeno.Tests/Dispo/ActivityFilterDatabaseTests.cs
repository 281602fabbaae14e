/*
 * Builds a schema on LegacySchemaDatabase for what the activity filter's list conditions read:
 * activities, subscriptions and their types, productions, activity types and genres. The tests
 * load activities or productions through a filter and compare sorted ids. Covered are subscription
 * types with free sale, days of the week, genres, and a production filter by activity type
 * category, period and production type.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>A schema of its own with the tables the activity filter's list conditions read.</summary>
public sealed class DispoFilterTestDatabase() : LegacySchemaDatabase(Schema)
{
    /// <summary>
    /// The primary constructor passes this name to LegacySchemaDatabase.
    /// </summary>
    public const string Schema = "jalbeno_test_dispo_filter";

    // Activities 1-4 of production 1 (genre 7), 5 of production 2 (no genre, a guest performance); 2025-03-03 is a Monday.
    // 4 and 5 are performances, the others rehearsals. 1 and 2 are in subscriptions of type 1, 3 in one of type 2, 4 and 5 in none.
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Activities" ("ActivityId" int PRIMARY KEY, "ProductionId" int NOT NULL, "LocationId" int NOT NULL DEFAULT 1,
            "ActivityTypeId" int NOT NULL DEFAULT 1, "ActivityStatusId" int NOT NULL DEFAULT 1, "VariantId" int NOT NULL DEFAULT 1,
            "Date" date NOT NULL, "StartTime" timestamp NOT NULL, "EndTime" timestamp NOT NULL, "LinkedActivityId" int NULL,
            "IsSecret" boolean NOT NULL DEFAULT false, "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
        CREATE TABLE "ActivitySubscriptions" ("ActivitySubscriptionId" serial PRIMARY KEY, "ActivityId" int NOT NULL, "SubscriptionId" int NOT NULL);
        CREATE TABLE "Subscriptions" ("SubscriptionId" int PRIMARY KEY, "Name" text NOT NULL, "SeasonId" int NOT NULL DEFAULT 1, "SubscriptionTypeId" int NULL);
        CREATE TABLE "SubscriptionTypes" ("SubscriptionTypeId" int PRIMARY KEY, "Name" text NOT NULL, "MainSubscriptionTypeId" int NULL);
        CREATE TABLE "Productions" ("ProductionId" int PRIMARY KEY, "Title" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1, "GenreId" int NULL, "ProductionType" smallint NOT NULL DEFAULT 0);
        CREATE TABLE "ActivityTypes" ("ActivityTypeId" int PRIMARY KEY, "Name" text NOT NULL, "Category" smallint NOT NULL);
        INSERT INTO "ActivityTypes" VALUES (1, 'Probe', 800), (2, 'Vorstellung', 2000);
        CREATE TABLE "Genres" ("GenreId" int PRIMARY KEY, "Name" text NOT NULL, "MainGenreId" int NOT NULL DEFAULT 0);
        INSERT INTO "Productions" VALUES (1, 'Tosca', 1, 7), (2, 'Gala', 1, NULL);
        INSERT INTO "Genres" VALUES (7, 'Oper', 0), (8, 'Ballett', 0);
        INSERT INTO "Activities" ("ActivityId", "ProductionId", "Date", "StartTime", "EndTime") VALUES
            (1, 1, '2025-03-03', '2025-03-03 19:00', '2025-03-03 22:00'), (2, 1, '2025-03-04', '2025-03-04 19:00', '2025-03-04 22:00'),
            (3, 1, '2025-03-05', '2025-03-05 19:00', '2025-03-05 22:00'), (4, 1, '2025-03-10', '2025-03-10 19:00', '2025-03-10 22:00'),
            (5, 2, '2025-03-11', '2025-03-11 19:00', '2025-03-11 22:00');
        UPDATE "Productions" SET "ProductionType" = 3 WHERE "ProductionId" = 2;
        UPDATE "Activities" SET "ActivityTypeId" = 2 WHERE "ActivityId" IN (4, 5);
        INSERT INTO "SubscriptionTypes" VALUES (1, 'Premieren', NULL), (2, 'Sonntag', NULL);
        INSERT INTO "Subscriptions" ("SubscriptionId", "Name", "SubscriptionTypeId") VALUES (11, 'P1', 1), (12, 'P2', 1), (21, 'S1', 2);
        INSERT INTO "ActivitySubscriptions" ("ActivityId", "SubscriptionId") VALUES (1, 11), (1, 12), (2, 11), (3, 21);
        """);
}

/// <summary>
/// The constructor sets the global ts_evt connection, so the class joins the collection that keeps
/// such tests from running in parallel.
/// </summary>
[Collection(nameof(TsEvtCollection))]
public class ActivityFilterDatabaseTests : IClassFixture<DispoFilterTestDatabase>
{
    readonly DispoFilterTestDatabase _db;

    public ActivityFilterDatabaseTests(DispoFilterTestDatabase db)
    {
        _db = db;
        // Code that reads through ts_evt's global connection then sees this schema.
        ts_evt.aktConnection = db.Connection;
    }

    /// <summary>
    /// Ids are sorted, so the filter's row order does not matter.
    /// </summary>
    int[] Load(ActivityFilter filter) => new ts_DataActivity_C(_db.Connection, filter).Select(a => a.ActivityId).OrderBy(n => n).ToArray();

    /// <summary>
    /// Traced: type 1 covers activities 1 (in two subscriptions, yet listed once) and 2. Free sale
    /// adds 4 and 5, which are in no subscription. An empty list with free sale leaves only 4 and
    /// 5, and null applies no subscription condition, giving all five.
    /// </summary>
    [Theory]
    [InlineData(new[] { 1 }, false, new[] { 1, 2 })]
    [InlineData(new[] { 1 }, true, new[] { 1, 2, 4, 5 })]
    [InlineData(new int[0], true, new[] { 4, 5 })]
    [InlineData(null, true, new[] { 1, 2, 3, 4, 5 })]
    public void SubscriptionsAndFreeSaleSelectActivitiesInSubscriptionsOfTheTypesOrInNone(int[] typeIds, bool withFreeSale, int[] expected)
    {
        // Null stays null; otherwise the matching subscription types are read from the table.
        var types = typeIds == null ? null : new ts_DataSubscriptionType_C(_db.Connection).Where(t => typeIds.Contains(t.SubscriptionTypeId)).ToList();
        Assert.Equal(expected, Load(new ActivityFilter { Subscriptions = types, WithFreeSale = withFreeSale }));
    }

    [Fact]
    public void DaysOfWeekAndGenresNarrowTheActivities()
    {
        // Mar 3 (1) and Mar 10 (4) are Mondays.
        Assert.Equal(new[] { 1, 4 }, Load(new ActivityFilter { DaysOfWeek = DayOfWeekFlag.Monday }));
        // Adding Tuesday brings in Mar 4 (2) and Mar 11 (5).
        Assert.Equal(new[] { 1, 2, 4, 5 }, Load(new ActivityFilter { DaysOfWeek = DayOfWeekFlag.Monday | DayOfWeekFlag.Tuesday }));

        var opera = new ts_DataGenre_C(_db.Connection).Where(g => g.GenreId == 7).ToList();
        // Genre 7 belongs to production 1, whose activities are 1 to 4.
        Assert.Equal(new[] { 1, 2, 3, 4 }, Load(new ActivityFilter { Genre = opera }));
        // WithGenreZero adds production 2, whose genre is NULL, so activity 5 joins.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Load(new ActivityFilter { Genre = opera, WithGenreZero = true }));
        // An empty genre list matches no activity.
        Assert.Empty(Load(new ActivityFilter { Genre = new List<ts_DataGenre>() }));
    }

    [Fact]
    public void ProductionFilterWithCategoriesSelectsProductionsWithSuchActivitiesInThePeriod()
    {
        int[] Productions(ProductionFilter filter) => new ts_DataProduction_C(_db.Connection, filter).Select(p => p.ProductionId).OrderBy(n => n).ToArray();
        var performances = new[] { Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance };
        var march = new Jalbeno.Framework.Tools.Zeitraum(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));

        // Performances 4 (production 1) and 5 (production 2) both fall in March.
        Assert.Equal(new[] { 1, 2 }, Productions(new ProductionFilter { ActivityTypeCategories = performances, Period = march }));
        // On Mar 10 only activity 4 is a performance, so only production 1 qualifies.
        Assert.Equal(new[] { 1 }, Productions(new ProductionFilter { ActivityTypeCategories = performances, Period = new(new DateTime(2025, 3, 10), new DateTime(2025, 3, 10, 23, 0, 0)) }));
        // Production 2's performance is on Mar 11. It is still selected because the period is not
        // applied to the activity condition. The type filter keeps production 2, whose type was
        // set to 3 in the seed, and drops production 1.
        Assert.Equal(new[] { 2 }, Productions(new ProductionFilter { ActivityTypeCategories = performances, Period = new(new DateTime(2025, 3, 10), new DateTime(2025, 3, 10, 23, 0, 0)), DoNotUsePeriodForProductionFilterByActivities = true, ProductionTypes = new[] { ProductionType.Gastspiel } }));
    }
}
