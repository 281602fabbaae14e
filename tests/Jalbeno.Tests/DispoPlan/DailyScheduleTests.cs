/*
 * Tests three plan queries against a schema of its own: loading a daily schedule's activities with
 * owner group, linked type and cast filters, the production plan's lookup of a production's
 * persons in other activities, and the public web calendar narrowed to collectives. Each test
 * reads through the legacy layer, whose static cache the constructor clears before pointing ts_evt
 * at this schema.
 */
using Jalbeno.Core;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Plan;
using Jalbeno.Dispo.WebCalendar;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.DispoPlan;

/// <summary>A schema of its own with two owner groups' productions, activities, roles, persons and casts.</summary>
public sealed class DailyScheduleTestDatabase() : LegacySchemaDatabase(Schema)
{
    public const string Schema = "jalbeno_test_dispo_plan";

    // Production 1 belongs to owner group 1, production 2 to group 2. On 2025-03-03: rehearsal 1, a solo rehearsal 2
    // linked to 1, an unlinked solo rehearsal 3, and rehearsal 4 of production 2; rehearsal 5 is two days later.
    // Activity 1 has casts of a group-1 role and person (1), a group-2 role (2) and a group-2 person (3); activity 4 of
    // Anna (4), who is also cast in production 1, and of Clara (5), who is not. Anna stands for the chorus (a collective).
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "OwnerGroups" ("OwnerGroupId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "ActivityTypes" ("ActivityTypeId" int PRIMARY KEY, "Name" text NOT NULL, "Category" smallint NOT NULL, "IsInactive" boolean NOT NULL DEFAULT false);
        CREATE TABLE "Productions" ("ProductionId" int PRIMARY KEY, "Title" text NOT NULL, "OwnerGroupId" int NOT NULL, "GenreId" int NULL);
        CREATE TABLE "Activities" ("ActivityId" int PRIMARY KEY, "ProductionId" int NOT NULL, "LocationId" int NOT NULL DEFAULT 1,
            "ActivityTypeId" int NOT NULL, "ActivityStatusId" int NOT NULL DEFAULT 1, "VariantId" int NOT NULL DEFAULT 1,
            "Date" date NOT NULL, "StartTime" timestamp NOT NULL, "EndTime" timestamp NOT NULL, "LinkedActivityId" int NULL,
            "IsSecret" boolean NOT NULL DEFAULT false, "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
        CREATE TABLE "Roles" ("RoleId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL);
        CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL);
        CREATE TABLE "Casts" ("CastId" int PRIMARY KEY, "ActivityId" int NOT NULL, "RoleId" int NOT NULL, "PersonId" int NOT NULL,
            "IsCover" boolean NOT NULL DEFAULT false, "IsCanceled" boolean NOT NULL DEFAULT false, "IsSecret" boolean NOT NULL DEFAULT false,
            "GroupPosition" smallint NOT NULL DEFAULT 0, "StartOffset" smallint NOT NULL DEFAULT 0);
        INSERT INTO "OwnerGroups" VALUES (1, 'Oper'), (2, 'Ballett');
        INSERT INTO "ActivityTypes" VALUES (1, 'Probe', 800), (2, 'Soloprobe', 100);
        INSERT INTO "Productions" VALUES (1, 'Tosca', 1, NULL), (2, 'Giselle', 2, NULL);
        INSERT INTO "Activities" ("ActivityId", "ProductionId", "ActivityTypeId", "Date", "StartTime", "EndTime", "LinkedActivityId") VALUES
            (1, 1, 1, '2025-03-03', '2025-03-03 10:00', '2025-03-03 13:00', NULL), (2, 1, 2, '2025-03-03', '2025-03-03 11:00', '2025-03-03 12:00', 1),
            (3, 1, 2, '2025-03-03', '2025-03-03 15:00', '2025-03-03 16:00', NULL), (4, 2, 1, '2025-03-03', '2025-03-03 18:00', '2025-03-03 21:00', NULL),
            (5, 1, 1, '2025-03-05', '2025-03-05 10:00', '2025-03-05 13:00', NULL);
        INSERT INTO "Roles" VALUES (10, 'Tosca', 1), (20, 'Giselle', 2);
        INSERT INTO "Persons" VALUES (100, 'Anna', 1), (200, 'Berta', 2);
        INSERT INTO "Persons" VALUES (300, 'Clara', 2);
        INSERT INTO "Casts" ("CastId", "ActivityId", "RoleId", "PersonId") VALUES (1, 1, 10, 100), (2, 1, 20, 100), (3, 1, 10, 200),
            (4, 4, 20, 100), (5, 4, 20, 300);
        CREATE TABLE "RoleTypes" ("RoleTypeId" int PRIMARY KEY, "Name" text NOT NULL, "CollectivePersonId" int NULL, "RoleTypeCategoryId" int NOT NULL DEFAULT 0);
        INSERT INTO "RoleTypes" VALUES (1, 'Chor', 100, 0), (2, 'Solo', NULL, 0);
        CREATE TABLE "Seasons" ("SeasonId" int PRIMARY KEY, "Name" text NOT NULL, "StartDate" date NOT NULL, "EndDate" date NOT NULL);
        INSERT INTO "Seasons" VALUES (1, '2024/25', '2024-08-01', '2025-07-31');
        """);
}

[Collection(nameof(TsEvtCollection))]
public class DailyScheduleTests : IClassFixture<DailyScheduleTestDatabase>
{
    public DailyScheduleTests(DailyScheduleTestDatabase db)
    {
        // The static cache may hold rows from another schema, so it is emptied before the
        // connection changes.
        ts_evt.ClearCache();
        ts_evt.aktConnection = db.Connection;
    }

    [Fact]
    public void LoadActivitiesTakesTheDaysActivitiesOfTheGroupsWithoutLinkedOnesOfNotLinkedTypesAndOnlyTheGroupsCasts()
    {
        // Owner group, role and person filters use the same node name; NotLinkedActivityCategories
        // names the category whose linked activities are left out.
        var schedule = new ts_DataDailySchedule
        {
            DailyScheduleSettings = new DailyScheduleSettings
            {
                OwnerGroups = ["og:1"], OwnerGroupsRoles = ["og:1"], OwnerGroupsPersons = ["og:1"], NotLinkedActivityCategories = ["at:2"]
            }
        };

        // Days = 1 keeps loading to the one date, so activity 5, two days later, is out.
        var activities = DailyScheduleService.LoadActivities(new DailySchedulePlanConfiguration { DailySchedule = schedule, Date = new DateTime(2025, 3, 3), Days = 1 }).ToList();

        // Activity 4 belongs to the other group's production and activity 2 is a solo rehearsal
        // linked to 1, so only 1 and the unlinked solo rehearsal 3 remain.
        Assert.Equal(new[] { 1, 3 }, activities.Select(a => a.ActivityId).OrderBy(n => n));
        // Of activity 1's casts only cast 1 has both its role and its person in group 1; cast 2
        // has the group-2 role, cast 3 the group-2 person.
        Assert.Equal(new[] { 1 }, activities.Single(a => a.ActivityId == 1).Cast.Select(c => c.CastId));
    }

    [Fact]
    public void ProductionPlanOverlappingTakesTheCastsOfTheProductionsPersonsInTheActivities()
    {
        // Activities 1 and 4 are read straight from the database: one of Tosca, one of the other
        // production.
        var activities = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter { ActivityIds = [1, 4] }).ToList();
        var tosca = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(1);

        // The result maps each activity to its overlapping casts, read below through
        // Cast<ts_DataCast>().
        var overlapping = ActivityPlanTools.LoadProductionPlanOverlapping(activities, CastComparisionType.Cast, new Jalbeno.Framework.Tools.Zeitraum(new DateTime(2025, 3, 3)),
            tosca, null, false, BasicCastSelection.None);

        // In activity 4 only cast 4 counts, as Anna is also cast in Tosca; Clara's cast 5 has no
        // tie to Tosca.
        Assert.Equal(new[] { 4 }, overlapping.Single(n => n.Key.ActivityId == 4).Value.Cast<ts_DataCast>().Select(c => c.CastId));
        // All three casts of activity 1 belong to Anna and Berta, both cast in Tosca.
        Assert.Equal(new[] { 1, 2, 3 }, overlapping.Single(n => n.Key.ActivityId == 1).Value.Cast<ts_DataCast>().Select(c => c.CastId).OrderBy(n => n));
    }

    [Fact]
    public void PublicWebCalendarWithCollectivesTakesOnlyTheActivitiesTheCollectivesAreCastIn()
    {
        // One collective node name is set; the fixture makes person 100, Anna, the collective
        // person of the chorus role type.
        var settings = new PublicActivityWebCalendarSettings
        {
            ActivityFilter = new ActivityFilter(new Jalbeno.Framework.Tools.Zeitraum(new DateTime(2025, 3, 3), 3)),
            CollectiveNodeNames = ["c:100"]
        };

        var events = new PublicActivityWebCalendarDataProvider().GetCalendarEventIterator(settings).ToList();

        // Only activities 1 and 4 have casts of Anna, so only their starts, 10:00 and 18:00,
        // appear; activities 2, 3 and 5 have no casts at all.
        Assert.Equal(new[] { new DateTime(2025, 3, 3, 10, 0, 0), new DateTime(2025, 3, 3, 18, 0, 0) }, events.Select(e => e.Start).OrderBy(n => n));
    }
}
