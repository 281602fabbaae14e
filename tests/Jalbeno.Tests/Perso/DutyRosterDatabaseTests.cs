/*
 * Runs duty roster queries against a PostgreSQL schema of their own: the roster filter by
 * department, period and roster types; the minutes summed for a duty day; and the release-workflow
 * filter by model, user groups and target status. DutyRosterTestDatabase builds the tables and
 * rows as a class fixture. The test constructor points the static ts_evt connection at it and
 * clears its cache, and the collection attribute keeps other tests sharing ts_evt from running
 * alongside.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>A schema of its own with the roster, work-area and release-workflow tables (named as the EF model names them).</summary>
public sealed class DutyRosterTestDatabase() : LegacySchemaDatabase(Schema)
{
    public const string Schema = "jalbeno_test_dutyroster";

    /// <summary>
    /// Contract 100 is in work area 10 (department 1) in the first half of 2024 and in area 20
    /// (department 2) from July; contract 200 is always in area 20. Roster type 0 has no rank while
    /// 1 and 2 do, and roster 6 uses type 3, which has no row. Roster 1 holds shifts of 240 and 180
    /// minutes plus 30 misc and 15 paid-off minutes. Workflow steps 1–3 belong to model 1, step 4
    /// to model 2, and step 3 has no user group.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Departments" ("DepartmentId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1);
        CREATE TABLE "WorkAreas" ("WorkAreaId" int PRIMARY KEY, "DepartmentId" int NOT NULL);
        CREATE TABLE "ContractDepartments" ("ContractDepartmentId" int PRIMARY KEY, "ContractId" int NOT NULL, "WorkAreaId" int NOT NULL,
            "StartDate" date NULL, "EndDate" date NULL, "IsMainWorkArea" boolean NOT NULL DEFAULT true);
        CREATE TABLE "DutyRosterTypes" ("DutyRosterTypeId" int PRIMARY KEY, "Name" text NOT NULL, "WorkingTimeForSickRank" int NULL);
        CREATE TABLE "DutyRosters" ("DutyRosterId" int PRIMARY KEY, "Date" date NOT NULL, "ContractId" int NOT NULL, "DutyRosterTypeId" int NOT NULL,
            "Note" text NULL, "StartTime1" time NULL, "EndTime1" time NULL, "WorkingMinutes1" smallint NOT NULL DEFAULT 0,
            "StartTime2" time NULL, "EndTime2" time NULL, "WorkingMinutes2" smallint NOT NULL DEFAULT 0,
            "MiscWorkingMinutes" smallint NOT NULL DEFAULT 0, "PaidOffWorkingMinutes" smallint NOT NULL DEFAULT 0);
        CREATE TABLE "Users" ("UserId" int PRIMARY KEY, "UserName" text NOT NULL);
        CREATE TABLE "DutyRosterReleaseModels" ("DutyRosterReleaseModelId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "DutyRosterPeriodStatuses" ("DutyRosterPeriodStatusId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "DutyRosterReleaseWorkflows" ("DutyRosterReleaseWorkflowId" int PRIMARY KEY, "DutyRosterReleaseModelId" int NOT NULL,
            "UserGroupId" int NULL, "FromStatusId" int NULL, "ToStatusId" int NULL);
        INSERT INTO "Departments" VALUES (1, 'Technik', 1), (2, 'Maske', 1);
        INSERT INTO "WorkAreas" VALUES (10, 1), (20, 2);
        INSERT INTO "ContractDepartments" VALUES (1, 100, 10, '2024-01-01', '2024-06-30', true), (2, 100, 20, '2024-07-01', NULL, true),
            (3, 200, 20, NULL, NULL, true);
        INSERT INTO "DutyRosterTypes" VALUES (0, 'Arbeitsplan', NULL), (1, 'Soll A', 1), (2, 'Soll B', 2);
        INSERT INTO "DutyRosters" ("DutyRosterId", "Date", "ContractId", "DutyRosterTypeId", "StartTime1", "EndTime1", "WorkingMinutes1",
            "StartTime2", "EndTime2", "WorkingMinutes2", "MiscWorkingMinutes", "PaidOffWorkingMinutes") VALUES
            (1, '2024-03-04', 100, 0, '08:00', '12:00', 240, '13:00', '16:00', 180, 30, 15);
        INSERT INTO "DutyRosters" ("DutyRosterId", "Date", "ContractId", "DutyRosterTypeId") VALUES
            (2, '2024-03-04', 200, 0), (3, '2024-08-05', 100, 0), (4, '2024-03-04', 100, 1), (5, '2024-03-05', 100, 2), (6, '2024-03-06', 100, 3);
        INSERT INTO "Users" VALUES (5, 'Planer'), (6, 'Leitung');
        INSERT INTO "DutyRosterReleaseModels" VALUES (1, 'Standard'), (2, 'Andere');
        INSERT INTO "DutyRosterPeriodStatuses" VALUES (1, 'Entwurf'), (2, 'Freigegeben'), (3, 'Abgeschlossen');
        INSERT INTO "DutyRosterReleaseWorkflows" VALUES (1, 1, 5, 1, 2), (2, 1, 6, 2, 3), (3, 1, NULL, 2, 1), (4, 2, 5, 1, 2);
        """);
}

[Collection(nameof(Jalbeno.Tests.DataClasses.TsEvtCollection))]
public class DutyRosterDatabaseTests : IClassFixture<DutyRosterTestDatabase>
{
    /// <summary>
    /// The period for the roster filter tests.
    /// </summary>
    static readonly Zeitraum March = new(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
    readonly DutyRosterTestDatabase _db;

    public DutyRosterDatabaseTests(DutyRosterTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    /// <summary>
    /// Single throws unless the query returns exactly one department.
    /// </summary>
    ts_DataDepartment Department(int id) => new ts_DataDepartment_C(_db.Connection, id).Single();

    /// <summary>
    /// Ids are sorted so the asserts do not depend on query order.
    /// </summary>
    int[] Rosters(DienstplanFilter filter) => new ts_DataDutyRoster_C(_db.Connection, filter).Select(n => n.DutyRosterId).OrderBy(n => n).ToArray();

    [Fact]
    public void RosterFilterTakesTheContractsOfTheDepartmentInThePeriodAndTheWorkPlanOrTheGivenRosterTypes()
    {
        // Contract 100 moves from work area 10 (Technik) to 20 (Maske) in July; 200 stays in Maske.
        Assert.Equal(new[] { 1 }, Rosters(new DienstplanFilter(March) { Department = Department(1) }));
        // In March contract 100 still belongs to department 1, so department 2 gets only contract
        // 200's roster 2. Department 1 gets roster 1 alone among contract 100's March rosters,
        // because without given roster types only type 0 counts.
        Assert.Equal(new[] { 2 }, Rosters(new DienstplanFilter(March) { Department = Department(2) }));
        // In August contract 100's roster 3 counts for department 2, after its July move into area
        // 20.
        Assert.Equal(new[] { 3 }, Rosters(new DienstplanFilter(new Zeitraum(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31))) { Department = Department(2) }));

        // Types 1 and 2 carry a rank. Given as roster types, they replace type 0, which yields
        // rosters 4 and 5; roster 1 (type 0) and roster 6 (type 3) drop out.
        var ranked = new ts_DataRosterType_C(_db.Connection).Where(n => n.DutyRosterEntryTypeRank != null).ToList();
        Assert.Equal(new[] { 4, 5 }, Rosters(new DienstplanFilter(March) { Department = Department(1), DienstplanEintragArten = ranked }));
    }

    [Fact]
    public void DutyDayAddsShiftMinutesMinutesBesideTheShiftsAndPaidOffMinutes()
    {
        var day = new ts_DataDutyRoster_C(_db.Connection, 1).GetDutyDays().Single();

        // Worked numbers: 240 + 180 = 420 shift minutes, + 30 misc = 450, + 15 paid off = 465.
        Assert.Equal(420, day.WorkingMinutes);
        Assert.Equal(450, day.TotalWorkingMinutes);
        Assert.Equal(465, day.TotalWorkingMinutesWithPaidOffWorkingMinutes);
        Assert.True(day.HasArbeitszeit());
        Assert.Equal(new[] { 240, 180 }, day.GetWorkBlocks().Select(b => b.PaidWorkTime));
        // The overall period runs from the first shift's 08:00 start to the second's 16:00 end,
        // taking in the break between.
        Assert.Equal(new Zeitraum(new DateTime(2024, 3, 4, 8, 0, 0), new DateTime(2024, 3, 4, 16, 0, 0)), day.GetOverallPeriod());
        // Roster 2 has no times and zero minutes, so it holds no working time.
        Assert.False(new ts_DataDutyRoster_C(_db.Connection, 2).GetDutyDays().Single().HasArbeitszeit());
    }

    [Fact]
    public void ReleaseWorkflowFilterTakesTheModelsStepsOfTheUsersGroupsOrWithoutGroupAndTheTargetStatus()
    {
        var model = new ts_DataDutyRosterReleaseModel_C(_db.Connection, 1).Single();
        // A user list is passed as UserGroups; user 5 matches steps whose UserGroupId is 5.
        var planer = new ts_DataUser_C(_db.Connection, 5).ToList();
        int[] Steps(DutyRosterReleaseWorkflowFilter filter)
            => new ts_DataDutyRosterReleaseWorkflow_C(_db.Connection, filter).Select(n => n.DutyRosterReleaseWorkflowId).ToArray();

        // Without groups, every step of model 1 is taken; step 4 belongs to model 2.
        Assert.Equal(new[] { 1, 2, 3 }, Steps(new DutyRosterReleaseWorkflowFilter { DataDutyRosterReleaseModel = model }));
        // With user 5, step 1 (group 5) and step 3 (no group) remain; step 2 needs group 6.
        Assert.Equal(new[] { 1, 3 }, Steps(new DutyRosterReleaseWorkflowFilter { DataDutyRosterReleaseModel = model, UserGroups = planer }));
        // An empty list still keeps the step without a group.
        Assert.Equal(new[] { 3 }, Steps(new DutyRosterReleaseWorkflowFilter { DataDutyRosterReleaseModel = model, UserGroups = new List<ts_DataUser>() }));

        var released = new ts_DataDutyRosterPeriodStatus_C(_db.Connection, 2).Single();
        // Targeting status 2 keeps only step 1, from status 1 to 2; step 3 leads to status 1.
        // FromStatus comes back as the full status row.
        var steps = new ts_DataDutyRosterReleaseWorkflow_C(_db.Connection, new DutyRosterReleaseWorkflowFilter { DataDutyRosterReleaseModel = model, UserGroups = planer, ToStatus = released });
        Assert.Equal(1, Assert.Single(steps).DutyRosterReleaseWorkflowId);
        Assert.Equal("Entwurf", steps[0].FromStatus.Name);
    }
}
