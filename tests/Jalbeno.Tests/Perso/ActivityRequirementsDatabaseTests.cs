/*
 * Checks that the activity requirements manager turns one activity into a staffing demand. The
 * fixture schema holds one role type and, on production −2, a role of that type needing two
 * persons. The constructor points the static ts_evt connection at this schema and clears its
 * cache, so cached master data comes from these tables; the collection attribute keeps other tests
 * sharing that static state from running alongside.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>A schema of its own with a day-duty production (id -2) whose role of type "Bühne" needs two persons.</summary>
public sealed class ActivityRequirementsTestDatabase() : LegacySchemaDatabase(Schema)
{
    public const string Schema = "jalbeno_test_activityrequirements";

    /// <summary>
    /// The role's PersonCount of 2 is the number the demand is expected to show.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "RoleTypes" ("RoleTypeId" int PRIMARY KEY, "Name" text NOT NULL, "Pos" smallint NOT NULL DEFAULT 0);
        CREATE TABLE "Productions" ("ProductionId" int PRIMARY KEY, "Title" text NOT NULL);
        CREATE TABLE "Roles" ("RoleId" int PRIMARY KEY, "ProductionId" int NOT NULL, "RoleTypeId" int NOT NULL, "Name" text NULL,
            "ShortName" text NULL, "Pos" int NOT NULL DEFAULT 0, "PersonCount" smallint NOT NULL DEFAULT 1, "IsInactive" boolean NOT NULL DEFAULT false);
        CREATE TABLE "ActivityTypes" ("ActivityTypeId" int PRIMARY KEY, "Name" text NOT NULL);
        INSERT INTO "RoleTypes" VALUES (1, 'Bühne', 1);
        INSERT INTO "Productions" VALUES (-2, 'Tagesdienst');
        INSERT INTO "Roles" ("RoleId", "ProductionId", "RoleTypeId", "Name", "ShortName", "PersonCount") VALUES (1, -2, 1, 'Bühnendienst', 'BD', 2);
        """);
}

[Collection(nameof(TsEvtCollection))]
public class ActivityRequirementsDatabaseTests : IClassFixture<ActivityRequirementsTestDatabase>
{
    public ActivityRequirementsDatabaseTests(ActivityRequirementsTestDatabase db)
    {
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    [Fact]
    public void ADemandFromTenToTwoCountsInTheEarlyBandAndIsListedInTheEarlyAndDayTooltips()
    {
        var day = new DateTime(2025, 3, 4);
        var activity = new ts_DataActivity { Start = day.AddHours(10), End = day.AddHours(14), ProductionId = -2 };
        // Role types are read through the data cache, which is why the constructor clears it
        // first.
        var roleTypes = ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>().ToHashSet();
        // Activities are grouped by Date, and the manager covers a period of that single day.
        var activities = new Dictionary<Date, List<ActivityWithJobs>> { [Date.FromDateTime(day)] = [new ActivityWithJobs(activity, roleTypes)] };

        var manager = new AuffuehrungsanforderungenManager(new Zeitraum(day, day), activities);
        var demand = manager.GetRowByIndex(0).GetData(day);

        // The 10:00–14:00 activity adds the role's two persons to the early band and names the
        // production in the early and day tooltips, but not in the late one.
        Assert.Equal(2, demand.SollFrueh);
        Assert.Contains("Tagesdienst", demand.TooltipEarly);
        Assert.Contains("Tagesdienst", demand.TooltipDay);
        Assert.Empty(demand.TooltipLate);
    }
}
