/*
 * Builds a schema for the legacy loaders and checks them against it. It has two departments, three
 * contracts with their work areas, month values of two accounts and a weekly working-time model.
 * The tests cover which contracts a department filter takes in a period, which month values the
 * loaders return per contract, account and value type, and how a contract's offset shifts its
 * working cycle.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>A schema of its own with contracts, their work areas, month values and working cycles (named as the EF model names them).</summary>
public sealed class PersoLoaderTestDatabase() : LegacySchemaDatabase(Schema)
{
    /// <summary>
    /// Dropped with CASCADE and made again on each start, so rows left from an earlier run never
    /// stay.
    /// </summary>
    public const string Schema = "jalbeno_test_persoloaders";

    /// <summary>
    /// The model's days 0 to 6 get a day-off credit equal to their index, so a credit read back
    /// shows which cycle day it came from.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Departments" ("DepartmentId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1);
        CREATE TABLE "WorkAreas" ("WorkAreaId" int PRIMARY KEY, "DepartmentId" int NOT NULL, "Name" text NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL DEFAULT 1,
            "StartDate" date NULL, "EndDate" date NULL, "IsCanceled" boolean NOT NULL DEFAULT false);
        CREATE TABLE "ContractDepartments" ("ContractDepartmentId" int PRIMARY KEY, "ContractId" int NOT NULL, "WorkAreaId" int NOT NULL,
            "StartDate" date NULL, "EndDate" date NULL, "IsMainWorkArea" boolean NOT NULL DEFAULT true, "Sort" smallint NOT NULL DEFAULT 0);
        CREATE TABLE "TimeAccountMonthValues" ("TimeAccountMonthValueId" int PRIMARY KEY, "ContractId" int NOT NULL, "TimeAccountId" int NOT NULL,
            "ZmType" int NOT NULL, "DataValue" double precision NOT NULL, "YearMonth" int NOT NULL);
        CREATE TABLE "TimeAccounts" ("TimeAccountId" int PRIMARY KEY, "Name" text NOT NULL, "Formel" int NOT NULL DEFAULT 1);
        CREATE TABLE "WorkingTimeModels" ("WorkingTimeModelId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "WorkingTimeModelDays" ("WorkingTimeModelDayId" int PRIMARY KEY, "WorkingTimeModelId" int NOT NULL, "DayIndex" int NOT NULL,
            "ShiftTypeId" int NULL, "DayOffCredit" double precision NOT NULL DEFAULT 0);
        CREATE TABLE "ContractWorkingTimeModels" ("ContractWorkingTimeModelId" int PRIMARY KEY, "ContractId" int NOT NULL,
            "WorkingTimeModelId" int NOT NULL, "Offset" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL);
        INSERT INTO "Departments" VALUES (1, 'Technik', 1), (2, 'Maske', 1);
        INSERT INTO "WorkAreas" VALUES (10, 1, 'Bühne'), (11, 1, 'Licht'), (20, 2, 'Maske');
        INSERT INTO "Contracts" ("ContractId", "PersonId") VALUES (100, 1), (200, 2), (300, 3);
        INSERT INTO "ContractDepartments" VALUES (1, 100, 10, '2024-01-01', '2024-06-30', true, 0), (2, 100, 20, '2024-07-01', NULL, true, 0),
            (3, 200, 20, NULL, NULL, true, 0), (4, 300, 20, NULL, NULL, true, 0), (5, 300, 11, NULL, NULL, false, 1);
        INSERT INTO "TimeAccountMonthValues" VALUES (1, 100, 1, 0, 5, 202402), (2, 100, 1, 0, 6, 202403), (3, 100, 1, 4, 7, 202403),
            (4, 100, 2, 0, 8, 202403), (5, 200, 1, 0, 9, 202404), (6, 100, 1, 0, 10, 202405);
        INSERT INTO "TimeAccounts" VALUES (1, 'Arbeitszeit', 1), (2, 'Urlaub', 3010);
        INSERT INTO "WorkingTimeModels" VALUES (1, 'Woche');
        INSERT INTO "WorkingTimeModelDays" SELECT 100 + i, 1, i, NULL, i FROM generate_series(0, 6) AS i;
        INSERT INTO "ContractWorkingTimeModels" VALUES (1, 100, 1, 2, '2024-01-01', NULL);
        """);
}

/// <summary>
/// Shares the collection with the other tests that set the global ts_evt connection, so they run
/// one after the other.
/// </summary>
[Collection(nameof(Jalbeno.Tests.DataClasses.TsEvtCollection))]
public class PersoLoaderDatabaseTests : IClassFixture<PersoLoaderTestDatabase>
{
    /// <summary>
    /// The fixture owns the connection to the test schema.
    /// </summary>
    readonly PersoLoaderTestDatabase _db;

    public PersoLoaderDatabaseTests(PersoLoaderTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
        // Cleared so that rows cached from another schema are not served again.
        ts_evt.ClearCache();
    }

    /// <summary>
    /// A whole calendar month as a period, for example 1 to 31 August 2024.
    /// </summary>
    static Zeitraum Month(int year, int month) => new YearMonth(year, month).GetZeitraum();

    // Contract 100 moves from Technik to Maske in July; 300 is in Maske, with Licht (Technik) as a second work area.
    [Theory]
    [InlineData(1, 3, true, new[] { 100 })]
    [InlineData(1, 3, false, new[] { 100, 300 })]
    [InlineData(2, 3, true, new[] { 200, 300 })]
    [InlineData(2, 8, true, new[] { 100, 200, 300 })]
    [InlineData(1, 8, true, new int[0])]
    public void ContractFilterTakesTheContractsWithAWorkAreaOfTheDepartmentsInThePeriod(int departmentId, int month, bool onlyMain, int[] expected)
    {
        // Only the department and the month decide; for example, Technik in August finds none,
        // since contract 100 left it in July and 300 has it only as a second work area.
        var filter = new ContractFilter
        {
            Period = Month(2024, month),
            Departments = new ts_DataDepartment_C(_db.Connection, departmentId).ToList(),
            OnlyMainDepartment = onlyMain,
        };

        // Ids are sorted, so the order of loading does not matter.
        Assert.Equal(expected, new ts_DataContract_C(_db.Connection, filter, null).Select(n => n.ContractId).OrderBy(n => n).ToArray());
    }

    [Fact]
    public void MonthValuesAreThoseOfTheContractsAccountsAndTypesInTheMonthsOfThePeriod()
    {
        var contract = new ts_DataContract_C(_db.Connection, 100).Single();
        var account = new ts_DataTimeAccount_C(_db.Connection, 1).Single();
        var months = new PeriodMonth(new YearMonth(2024, 3), new YearMonth(2024, 4));
        int[] Ids(IEnumerable<ts_DataTimeAccountMonthValue> values) => values.Select(n => n.TimeAccountMonthValueId).OrderBy(n => n).ToArray();

        // For March and April of contract 100 come values 2, 3 and 4; value 5 belongs to contract
        // 200, and 1 and 6 lie outside the months.
        Assert.Equal(new[] { 2, 3, 4 }, Ids(new ts_DataTimeAccountMonthValue_C(_db.Connection, new[] { contract }, months)));
        // The Solde filter leaves out value 3, the only one with ZmType 4.
        Assert.Equal(new[] { 2, 4 }, Ids(new ts_DataTimeAccountMonthValue_C(_db.Connection, months, new[] { contract }, null,
            new[] { ts_DataTimeAccountMonthValue.eZmType.Solde })));
        // Adding account 1 also drops value 4, which is on account 2.
        Assert.Equal(new[] { 2 }, Ids(new ts_DataTimeAccountMonthValue_C(_db.Connection, months, new[] { contract }, new[] { account },
            new[] { ts_DataTimeAccountMonthValue.eZmType.Solde })));
        // This type filter takes all three March values again.
        Assert.Equal(new[] { 2, 3, 4 }, Ids(new ts_DataTimeAccountMonthValue_C(_db.Connection, months, new[] { contract }, null,
            new[] { ts_DataTimeAccountMonthValue.eZmType.zmtAllTypes2 })));
    }

    [Fact]
    public void WorkingCycleDayAndRunFollowTheContractsOffset()
    {
        // Cycles start on Mondays; offset 2 moves the cycle on by two days, so Monday 4 March is day 3 (index 2) of a run from Saturday.
        var contract = new ts_DataContract_C(_db.Connection, 100).Single();
        // Monday 4 March lies after the model's start on 1 January 2024.
        var monday = new DateTime(2024, 3, 4);
        var cycle = contract.GetContractPersoWorkingCycle(monday);

        Assert.True(cycle.IsOffsetValid);
        // A credit of 2 is the model day with index 2.
        Assert.Equal(2, cycle.GetCycleEntry(monday).DayOffCredit);
        // Sunday 10 March gives index 1, since the next run starts on Saturday 9 March.
        Assert.Equal(1, cycle.GetCycleEntry(monday.AddDays(6)).DayOffCredit);
        // The run that holds Monday 4 March starts on Saturday 2 March and ends on Friday 8 March.
        Assert.Equal(new Zeitraum(new DateTime(2024, 3, 2), new DateTime(2024, 3, 8)),
            WorkingTimeModelTools.GetFirstDayOfWorktimeModel(monday, contract.GetContractDepartment(monday)));
        // Before the model's start date the contract has no working cycle.
        Assert.Null(contract.GetContractPersoWorkingCycle(new DateTime(2023, 12, 31)));
    }
}
