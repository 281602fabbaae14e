/*
 * Tests RoleManager's related-data check for a role's casts in a schema of its own. The fixture
 * recreates the schema on start with one activity type, two activities, role 10, person 100 and
 * casts 1 and 2. The test builds the check, removes one cast directly in the database and then
 * performs it.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo;
using Jalbeno.Framework;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>A schema of its own with one role cast in two rehearsals to come (casts 1 and 2), nothing else tied to it.</summary>
public sealed class RoleManagerTestDatabase() : LegacySchemaDatabase(Schema)
{
    public const string Schema = "jalbeno_test_dispo_role";

    /// <summary>
    /// Drops and recreates the schema and sets the search path, so each later statement of the
    /// batch creates and fills its table there; the tables that refer to casts and roles stay
    /// empty.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "ActivityTypes" ("ActivityTypeId" int PRIMARY KEY, "Name" text NOT NULL, "ShortName" text NULL, "Category" smallint NOT NULL);
        CREATE TABLE "Activities" ("ActivityId" int PRIMARY KEY, "ProductionId" int NOT NULL, "ActivityTypeId" int NOT NULL,
            "Date" date NOT NULL, "StartTime" timestamp NOT NULL, "EndTime" timestamp NOT NULL);
        CREATE TABLE "Roles" ("RoleId" int PRIMARY KEY, "Name" text NOT NULL, "ProductionId" int NOT NULL, "OwnerGroupId" int NOT NULL);
        CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY, "Name" text NOT NULL, "KeyName" text NULL);
        CREATE TABLE "Casts" ("CastId" int PRIMARY KEY, "ActivityId" int NOT NULL, "RoleId" int NOT NULL, "PersonId" int NOT NULL,
            "IsCover" boolean NOT NULL DEFAULT false, "IsCanceled" boolean NOT NULL DEFAULT false, "GroupPosition" smallint NOT NULL DEFAULT 0,
            "StartOffset" smallint NOT NULL DEFAULT 0);
        CREATE TABLE "CashCommandPosCasts" ("CashCommandPosCastId" int PRIMARY KEY, "CashCommandPosId" int NOT NULL, "CastId" int NOT NULL);
        CREATE TABLE "TechnicalJobs" ("TechnicalJobId" int PRIMARY KEY, "RoleId" int NULL, "ActivityId" int NULL);
        CREATE TABLE "BasicCasts" ("BasicCastId" int PRIMARY KEY, "RoleId" int NOT NULL, "PersonId" int NOT NULL,
            "UnderstudyPosition" smallint NOT NULL, "GroupPosition" smallint NOT NULL DEFAULT 0, "StartDate" date NULL, "EndDate" date NULL);
        INSERT INTO "ActivityTypes" VALUES (1, 'Probe', 'P', 800);
        INSERT INTO "Activities" VALUES (1, 1, 1, '2099-03-02', '2099-03-02 10:00', '2099-03-02 13:00'),
            (2, 1, 1, '2099-03-09', '2099-03-09 10:00', '2099-03-09 13:00');
        INSERT INTO "Roles" VALUES (10, 'Tosca', 1, 1);
        INSERT INTO "Persons" VALUES (100, 'Anna', 'Anna');
        INSERT INTO "Casts" ("CastId", "ActivityId", "RoleId", "PersonId") VALUES (1, 1, 10, 100), (2, 2, 10, 100);
        """);
}

[Collection(nameof(TsEvtCollection))]
public class RoleManagerTests : IClassFixture<RoleManagerTestDatabase>
{
    readonly RoleManagerTestDatabase _db;

    public RoleManagerTests(RoleManagerTestDatabase db)
    {
        _db = db;
        // The ts_evt cache is static and shared with the other fixtures' schemas, so it is cleared
        // before the connection is switched to this one.
        ts_evt.ClearCache();
        ts_evt.aktConnection = db.Connection;
    }

    [Fact]
    // Cast 1 is gone (deleted elsewhere) when the check is applied: its delete fails, the later one succeeds.
    public void DeletingTheRolesCastsReportsAFailedDeleteThoughALaterOneSucceeds()
    {
        var role = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(10);
        // The check is built while both casts exist, so its list still holds cast 1; RoleManager
        // gets null and the check an empty tuple list, and Single requires exactly one check over
        // a cast list.
        var check = new RoleManager(null!).GetRelatedDataChecks(role, new List<Tuple<string, int>>()).OfType<CheckObject<List<ts_DataCast>>>().Single();
        // This has to follow the check's creation: deleted earlier, cast 1 would never enter the
        // check's list and no delete would fail.
        _db.Connection.ExecuteNonQuery("""DELETE FROM "Casts" WHERE "CastId" = 1""");

        check.Checked = true;

        // Perform reports false for the failed delete, yet the query for both ids finds nothing,
        // so cast 2 was deleted as well.
        Assert.False(check.Perform());
        Assert.Empty(new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { CastIds = [1, 2] }));
    }
}
