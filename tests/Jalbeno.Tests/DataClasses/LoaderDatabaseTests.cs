/*
 * Exercises the cast, user and department loaders against a PostgreSQL schema that
 * DataClassesTestDatabase builds once per test class. Tests seed their own rows through the static
 * ExecuteAsync. The rows stay in the schema for every later test of the class, so each test uses
 * activity ids of its own. The constructor points ts_evt.aktConnection at the fixture's
 * connection; disposing the fixture clears that connection and the cache, then drops the schema.
 * TsEvtCollection disables parallel runs, so ts_evt's static state is not shared with tests
 * running at the same time.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.DataClasses;

/// <summary>
/// A schema of its own in the test database with the few tables these tests need (named as the EF model names
/// them); ts_evt.aktConnection points at it while the tests run.
/// </summary>
public sealed class DataClassesTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// Public and const so the static ExecuteAsync and the test classes can both use it, in SQL and
    /// as Search Path.
    /// </summary>
    public const string Schema = "jalbeno_test_dataclasses";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The Search Path lets the loaders' unqualified table names resolve to this schema's tables.
    /// </summary>
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    public async Task InitializeAsync()
    {
        // Starting with DROP SCHEMA removes leftovers of an earlier run that never reached
        // DisposeAsync.
        await ExecuteAsync($"""
            DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
            CREATE TABLE "Casts" ("CastId" serial PRIMARY KEY, "ActivityId" int NOT NULL, "RoleId" int NOT NULL,
                "PersonId" int NOT NULL, "CastStatusId" int NOT NULL DEFAULT 1, "ContractId" int NULL, "Note" text NULL,
                "IsCover" boolean NOT NULL DEFAULT false, "IsCanceled" boolean NOT NULL DEFAULT false,
                "IsSecret" boolean NOT NULL DEFAULT false, "IsReplacement" boolean NOT NULL DEFAULT false,
                "GroupPosition" smallint NOT NULL DEFAULT 0, "StartOffset" smallint NOT NULL DEFAULT 0, "Creditable" real NULL,
                "LM" timestamp NOT NULL, "UM" int NULL, "LC" timestamp NOT NULL, "UC" int NULL);
            CREATE TABLE "Users" ("UserId" serial PRIMARY KEY, "UserName" text NOT NULL, "UserType" smallint NOT NULL DEFAULT 0,
                "PersonId" int NULL, "IsInactive" boolean NOT NULL DEFAULT false, "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
            CREATE TABLE "UserGroupMembers" ("UserGroupMemberId" serial PRIMARY KEY, "UserGroupId" int NOT NULL, "UserId" int NOT NULL);
            CREATE TABLE "Permissions" ("PermissionId" serial PRIMARY KEY, "UserId" int NOT NULL, "OwnerGroupId" int NOT NULL,
                "PermissionArea" int NOT NULL, "HasWritePermission" boolean NOT NULL DEFAULT false, "OptionsFlag" int NOT NULL DEFAULT 0);
            CREATE TABLE "Productions" ("ProductionId" int PRIMARY KEY, "Title" text NOT NULL, "OwnerGroupId" int NOT NULL);
            CREATE TABLE "Roles" ("RoleId" int PRIMARY KEY, "Name" text NOT NULL, "ProductionId" int NOT NULL, "OwnerGroupId" int NOT NULL);
            CREATE TABLE "Activities" ("ActivityId" int PRIMARY KEY, "ProductionId" int NOT NULL, "IsSecret" boolean NOT NULL DEFAULT false);
            CREATE TABLE "Departments" ("DepartmentId" serial PRIMARY KEY, "Name" text NULL, "OwnerGroupId" int NOT NULL,
                "LM" timestamp NOT NULL, "UM" int NULL, "LC" timestamp NOT NULL, "UC" int NULL);
            CREATE TABLE "PersonStatuses" ("PersonStatusId" serial PRIMARY KEY, "PersonId" int NOT NULL, "ContractId" int NULL,
                "ShiftTypeId" int NOT NULL DEFAULT 1, "StartDate" date NOT NULL, "EndDate" date NOT NULL, "StartTime" time NULL,
                "EndTime" time NULL, "ApprovalStatus" smallint NOT NULL, "Note" text NULL, "ManualDayCount" double precision NULL,
                "CompensationWeekValue" int NULL, "DateOfRequest" date NULL, "IsUserRequest" boolean NOT NULL DEFAULT false,
                "LM" timestamp NOT NULL DEFAULT now(), "UM" int NULL, "LC" timestamp NOT NULL DEFAULT now(), "UC" int NULL);
            CREATE TABLE "Holidays" ("HolidayId" serial PRIMARY KEY, "Date" date NOT NULL, "Name" text NULL, "Code" text NULL,
                "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
            CREATE TABLE "SchoolHolidays" ("SchoolHolidaysId" serial PRIMARY KEY, "Name" text NOT NULL, "StartDate" date NOT NULL,
                "EndDate" date NOT NULL, "Code" text NULL, "RegionCode" text NULL, "TheatreIsClosed" boolean NOT NULL DEFAULT false,
                "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
            CREATE TABLE "Calendars" ("CalenderId" serial PRIMARY KEY, "Date" date NOT NULL, "Memo" text NULL, "Code" text NULL,
                "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
            """);
    }

    /// <summary>
    /// The static connection and cache are cleared before the schema is dropped, so nothing later
    /// reads from tables that no longer exist.
    /// </summary>
    public Task DisposeAsync()
    {
        ts_evt.aktConnection = null;
        ts_evt.ClearCache();
        return ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");
    }

    /// <summary>
    /// Static so tests can seed rows without the fixture instance; each call opens its own
    /// connection with Search Path on the schema, so unqualified names in the SQL hit the test
    /// tables.
    /// </summary>
    public static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}

/// <summary>ts_evt is static: these tests run alone, not beside tests that start the program (which sets it too).</summary>
[CollectionDefinition(nameof(TsEvtCollection), DisableParallelization = true)]
public class TsEvtCollection { }

[Collection(nameof(TsEvtCollection))]
public class LoaderDatabaseTests : IClassFixture<DataClassesTestDatabase>
{
    readonly DataClassesTestDatabase _db;

    public LoaderDatabaseTests(DataClassesTestDatabase db)
    {
        _db = db;
        // The cache is not cleared here, unlike in the other test classes of the collection.
        ts_evt.aktConnection = db.Connection;
    }

    /// <summary>
    /// Every cast gets role 1. The bools are interpolated as True or False, which PostgreSQL reads
    /// as boolean literals. LM and LC are fixed at 2020-01-01 so a later save can be seen to move
    /// LastModified.
    /// </summary>
    static Task InsertCast(int activityId, int personId, bool isCover = false, bool isCanceled = false, string note = null) =>
        DataClassesTestDatabase.ExecuteAsync($"""
            INSERT INTO "Casts" ("ActivityId", "RoleId", "PersonId", "IsCover", "IsCanceled", "Note", "LM", "LC")
            VALUES ({activityId}, 1, {personId}, {isCover}, {isCanceled}, {(note == null ? "NULL" : $"'{note}'")}, '2020-01-01', '2020-01-01')
            """);

    [Fact]
    public async Task CastFilterSelectsTheActivitysCastsWithoutCoversAndCanceledUnlessAskedFor()
    {
        // Activity 101 gets a plain, a cover, a canceled and another plain cast; 102 gets one for
        // person 1, to show the ActivityId restriction.
        await InsertCast(101, 1);
        await InsertCast(101, 2, isCover: true);
        await InsertCast(101, 3, isCanceled: true);
        await InsertCast(101, 4);
        await InsertCast(102, 1);

        // The plain filter drops the cover (2), the canceled cast (3) and activity 102, leaving
        // persons 1 and 4.
        var plain = new ts_DataCast_C(_db.Connection, new CastFilter { ActivityId = 101 });
        Assert.Equal(new[] { 1, 4 }, plain.Select(c => c.PersonId).OrderBy(n => n));

        // WithCover and WithCanceledCast bring back 2 and 3, while PersonIds "1,2,3" drops 4.
        // Person 1's cast on 102 still stays out, as the Assert.All below shows.
        var all = new ts_DataCast_C(_db.Connection, new CastFilter { ActivityId = 101, WithCover = true, WithCanceledCast = true, PersonIds = "1,2,3" });
        Assert.Equal(new[] { 1, 2, 3 }, all.Select(c => c.PersonId).OrderBy(n => n));
        Assert.All(all, c => Assert.Equal(101, c.ActivityId));
    }

    [Fact]
    public async Task WithAUserContextOnlyTheCastsTheUserMayReadAreReturned()
    {
        // The enum values are cast to int so they can be written into the integer PermissionArea
        // column.
        int activityData = (int)ts_DataPermission.ts_PermissionArea.ActivityData, cast = (int)ts_DataPermission.ts_PermissionArea.Cast;
        // The user reads activities and casts of owner group 10 through its group "#ensemble", activities of group 20 itself.
        await DataClassesTestDatabase.ExecuteAsync($"""
            INSERT INTO "Users" ("UserId", "UserName", "UserType") VALUES (1, 'anna', 0), (2, '#ensemble', 11);
            INSERT INTO "UserGroupMembers" ("UserGroupId", "UserId") VALUES (2, 1);
            INSERT INTO "Permissions" ("UserId", "OwnerGroupId", "PermissionArea") VALUES (2, 10, {activityData}), (2, 10, {cast}), (1, 20, {activityData});
            INSERT INTO "Productions" VALUES (1, 'Tosca', 10), (2, 'Aida', 30);
            INSERT INTO "Roles" VALUES (1, 'Tosca', 1, 10), (2, 'Cavaradossi', 1, 20);
            INSERT INTO "Activities" VALUES (401, 1, false), (402, 1, true), (403, 2, false);
            INSERT INTO "Casts" ("ActivityId", "RoleId", "PersonId", "IsSecret", "LM", "LC") VALUES
                (401, 1, 51, false, now(), now()), (401, 2, 52, false, now(), now()), (401, 1, 53, true, now(), now()),
                (402, 1, 54, false, now(), now()), (403, 1, 55, false, now(), now());
            """);
        // The user is stored as 'anna', so this lookup succeeds only if the name comparison
        // ignores case.
        var user = Assert.Single(new ts_DataUser_C(_db.Connection, "ANNA"));
        var filter = new CastFilter { PersonIds = "51,52,53,54,55" };

        // Without a user the filter returns all five casts; the rights check applies only when a
        // user is passed.
        Assert.Equal(new[] { 51, 52, 53, 54, 55 }, new ts_DataCast_C(_db.Connection, filter).Select(c => c.PersonId).OrderBy(n => n));
        // 52: no cast rights on the role's group 20; 53: secret cast; 54: secret activity; 55: production of group 30.
        Assert.Equal(new[] { 51 }, new ts_DataCast_C(_db.Connection, filter, user).Select(c => c.PersonId));
    }

    [Fact]
    public void ANewCastSavedThroughItsLoaderIsReadBack()
    {
        // The cast is created through this loader's GetNew, and loader.Save() is the call that
        // writes it.
        var loader = new ts_DataCast_C(_db.Connection);
        var cast = loader.GetNew();
        cast.ActivityId = 201;
        cast.RoleId = 7;
        cast.PersonId = 8;
        cast.Note = "neu";
        cast.IsCover = true;
        // 1.5 is exact in the real column, so the plain equality check on read-back holds.
        cast.CreditableValue = 1.5;

        // After the save the cast is no longer new, and CastId carries the key the serial column
        // gave it.
        Assert.True(loader.Save());
        Assert.False(cast.IsNew);
        Assert.NotEqual(0, cast.CastId);

        // Reading the row again by key through a new loader shows what reached the table; IsDirty
        // false means freshly loaded values are not marked as changed.
        var read = Assert.Single(new ts_DataCast_C(_db.Connection, cast.CastId));
        Assert.Equal((201, 7, 8, "neu", true, 1.5), (read.ActivityId, read.RoleId, read.PersonId, read.Note, read.IsCover, read.CreditableValue));
        Assert.False(read.IsDirty);
    }

    [Fact]
    public async Task AChangeToALoadedCastIsWrittenAndMovesLastModified()
    {
        // InsertCast sets LM and LC to 2020-01-01, which is the LastModified checked next.
        await InsertCast(301, 5, note: "alt");
        var cast = Assert.Single(new ts_DataCast_C(_db.Connection, new CastFilter { ActivityId = 301 }));
        var before = cast.LastModified;
        Assert.Equal(new DateTime(2020, 1, 1), before);

        cast.Note = "geändert";
        Assert.True(cast.IsDirty);
        // The save's message doubles as the assertion text, so a failed save reports its reason.
        Assert.True(cast.Save(out var message), message);

        var read = Assert.Single(new ts_DataCast_C(_db.Connection, new CastFilter { ActivityId = 301 }));
        Assert.Equal("geändert", read.Note);
        // The save moves LastModified but leaves Created at the inserted value.
        Assert.True(read.LastModified > before);
        Assert.Equal(before, read.Created);
    }

    [Fact]
    public async Task ClearCacheEmptiesTheMasterDataCache()
    {
        // The first read of the department list fills the master data cache.
        await DataClassesTestDatabase.ExecuteAsync("""INSERT INTO "Departments" ("Name", "OwnerGroupId", "LM", "LC") VALUES ('Orchester', 1, now(), now())""");
        var first = ts_evt.DataCache.GetMasterDataList<ts_DataDepartment_C, ts_DataDepartment>();
        await DataClassesTestDatabase.ExecuteAsync("""INSERT INTO "Departments" ("Name", "OwnerGroupId", "LM", "LC") VALUES ('Chor', 1, now(), now())""");
        // The second department is not seen while the list is cached: the count stays the same.
        Assert.Equal(first.Count, ts_evt.DataCache.GetMasterDataList<ts_DataDepartment_C, ts_DataDepartment>().Count);
        Assert.True(ts_evt.DataCache.Count > 0);

        ts_evt.ClearCache();

        // After clearing, the cache is empty and the next read reaches the table, counting the new
        // department: first.Count + 1.
        Assert.Equal(0, ts_evt.DataCache.Count);
        Assert.Equal(first.Count + 1, ts_evt.DataCache.GetMasterDataList<ts_DataDepartment_C, ts_DataDepartment>().Count);
    }
}
