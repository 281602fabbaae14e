using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Rapport;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.PersoReport;

/// <summary>A schema of its own with one contract, its roster days in March and April 2024 and its report's time accounts.</summary>
public sealed class MonthReportTestDatabase : IAsyncLifetime
{
    public const string Schema = "jalbeno_test_monthreport";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    public Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Departments" ("DepartmentId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1);
        CREATE TABLE "WorkAreas" ("WorkAreaId" int PRIMARY KEY, "DepartmentId" int NOT NULL);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "PersoParameterId" int NULL);
        CREATE TABLE "PersoParameters" ("PersoParameterId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL DEFAULT 1);
        CREATE TABLE "ContractDepartments" ("ContractDepartmentId" int PRIMARY KEY, "ContractId" int NOT NULL, "WorkAreaId" int NOT NULL,
            "StartDate" date NULL, "EndDate" date NULL, "IsMainWorkArea" boolean NOT NULL DEFAULT true);
        CREATE TABLE "TimeAccounts" ("TimeAccountId" int PRIMARY KEY, "Name" text NOT NULL, "Formel" int NOT NULL, "Unit" int NOT NULL, "Settings" text NULL);
        CREATE TABLE "DutyRosterTypes" ("DutyRosterTypeId" int PRIMARY KEY, "Name" text NOT NULL, "WorkingTimeForSickRank" int NULL);
        CREATE TABLE "DutyRosters" ("DutyRosterId" int PRIMARY KEY, "Date" date NOT NULL, "ContractId" int NOT NULL, "DutyRosterTypeId" int NOT NULL,
            "StartTime1" time NULL, "EndTime1" time NULL, "WorkingMinutes1" smallint NOT NULL DEFAULT 0,
            "MiscWorkingMinutes" smallint NOT NULL DEFAULT 0, "PaidOffWorkingMinutes" smallint NOT NULL DEFAULT 0);
        INSERT INTO "Departments" VALUES (1, 'Technik', 1);
        INSERT INTO "WorkAreas" VALUES (10, 1);
        INSERT INTO "ContractTypes" VALUES (1, 'Technik', NULL);
        INSERT INTO "Contracts" VALUES (100, 1, 1);
        INSERT INTO "ContractDepartments" VALUES (1, 100, 10, NULL, NULL, true);
        INSERT INTO "DutyRosterTypes" VALUES (0, 'Arbeitsplan', NULL);
        INSERT INTO "DutyRosters" VALUES (1, '2024-03-04', 100, 0, '08:00', '16:30', 480, 0, 0), (2, '2024-03-05', 100, 0, '08:00', '12:00', 240, 60, 0),
            (3, '2024-04-01', 100, 0, '08:00', '16:30', 480, 0, 0);
        """);

    public Task DisposeAsync()
    {
        ts_evt.aktConnection = null;
        ts_evt.ClearCache();
        return ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");
    }

    public Task ExecuteAsync(string sql) => Execute(sql);

    static async Task Execute(string sql)
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}

/// <summary>The monthly report's formulas over a month.</summary>
[Collection(nameof(Jalbeno.Tests.DataClasses.TsEvtCollection))]
public class MonthReportDatabaseTests : IClassFixture<MonthReportTestDatabase>
{
    static readonly Zeitraum March = new(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
    readonly MonthReportTestDatabase _db;

    public MonthReportDatabaseTests(MonthReportTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    /// <summary>The month sum (minutes) of the monthly overtime formula for the contract's March, its settings stored on the account.</summary>
    double MonthlyOvertime(MonthlyOvertimeSettings settings)
    {
        _db.ExecuteAsync($"""DELETE FROM "TimeAccounts"; INSERT INTO "TimeAccounts" VALUES (1, 'Mehrarbeit', {(int)DefinedFormelTyp.U2_Monthly}, {(int)ts_DataTimeAccount.zkEinheit.Minuten}, '{TimeAccountSettingsSerializer.Serialize(settings)}');""").Wait();
        ts_evt.ClearCache();
        var contract = new ts_DataContract_C(_db.Connection, 100).Single();
        var account = new ts_DataTimeAccount_C(_db.Connection, 1).Single();
        var entries = new IDataDienstplanEintrag[March.NumDays];
        foreach (var day in new ts_DataDutyRoster_C(_db.Connection, new DienstplanFilter(new Zeitraum(March.Start, March.End.AddMonths(1))) { Contract = contract }, null).GetDutyDays())
            if (March.ContainsDate(day.Date)) entries[(day.Date - March.Start).Days] = day;
        var formula = new RapportFormelMonthly(account, March, March, contract, entries, null, new[] { account });
        formula.ComputeZulagen(new Dictionary<string, object>());
        return formula.GetZulageSum().Value;
    }

    [Fact]
    // March's minutes (480 + 240 + 60 other) above the 600 free minutes are overtime; the April day does not count.
    public void MonthlyOvertimeIsTheMonthsMinutesAboveTheThreshold()
        => Assert.Equal(180, MonthlyOvertime(new MonthlyOvertimeSettings { FromMinutes = 600 }));

    [Fact]
    // Only present time (without the other working minutes) counts when the settings say so.
    public void OnlyPresentTimeLeavesOutOtherWorkingMinutes()
        => Assert.Equal(120, MonthlyOvertime(new MonthlyOvertimeSettings { FromMinutes = 600, OnlyPrensentTime = true }));

    [Fact]
    // March ends a quarter: with the quarter's last month left to the quarterly formula, it gives nothing.
    public void LastMonthOfQuarterIsLeftToTheQuarterlyFormula()
        => Assert.Equal(0, MonthlyOvertime(new MonthlyOvertimeSettings { FromMinutes = 600, WithoutLastMonthOfQuarter = true }));
}
