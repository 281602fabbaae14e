using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.FormulaInformation;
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
        CREATE TABLE "Departments" ("DepartmentId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1, "MAYearMonth" int NULL);
        CREATE TABLE "WorkAreas" ("WorkAreaId" int PRIMARY KEY, "DepartmentId" int NOT NULL);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "PersoParameterId" int NULL, "RapportId" int NULL);
        CREATE TABLE "PersoParameters" ("PersoParameterId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL DEFAULT 1, "OwnerGroupId" int NOT NULL DEFAULT 1);
        CREATE TABLE "ContractDepartments" ("ContractDepartmentId" int PRIMARY KEY, "ContractId" int NOT NULL, "WorkAreaId" int NOT NULL,
            "StartDate" date NULL, "EndDate" date NULL, "IsMainWorkArea" boolean NOT NULL DEFAULT true);
        CREATE TABLE "TimeAccounts" ("TimeAccountId" int PRIMARY KEY, "Name" text NOT NULL, "Formel" int NOT NULL, "Unit" int NOT NULL, "Settings" text NULL);
        CREATE TABLE "Rapports" ("RapportId" int PRIMARY KEY, "Name" text NOT NULL, "ShowFreeDays" boolean NOT NULL DEFAULT false);
        CREATE TABLE "OwnerGroups" ("OwnerGroupId" int PRIMARY KEY, "Name" text NOT NULL, "Modul" smallint NOT NULL);
        CREATE TABLE "BonusDutyRosterData" ("BonusDutyRosterDataId" int PRIMARY KEY, "Date" date NOT NULL, "ContractId" int NOT NULL, "BonusId" int NOT NULL);
        CREATE TABLE "TimeAccountMonthValues" ("TimeAccountMonthValueId" int PRIMARY KEY, "ContractId" int NOT NULL, "TimeAccountId" int NOT NULL,
            "ZmType" int NOT NULL, "DataValue" double precision NOT NULL, "YearMonth" int NOT NULL);
        CREATE TABLE "YearClosePeriods" ("YearClosePeriodId" int PRIMARY KEY, "DepartmentId" int NOT NULL, "YearCloseTypeId" int NOT NULL,
            "StartYearMonth" int NOT NULL, "EndYearMonth" int NOT NULL);
        INSERT INTO "OwnerGroups" VALUES (1, 'Technik', {(int)Jalbeno.DataClasses.ts_Module.Perso});
        CREATE TABLE "RapportColumns" ("RapportColumnId" int PRIMARY KEY, "RapportId" int NOT NULL, "Sort" smallint NOT NULL DEFAULT 0, "TimeAccountId" int NOT NULL,
            "Factor" real NOT NULL, "WageTypeId" int NULL, "InOtherTimeAccountId" int NULL, "Visibility" smallint NOT NULL DEFAULT 0, "ShowForward" boolean NOT NULL DEFAULT false,
            "NumberOfDays" boolean NOT NULL DEFAULT false, "HeaderText1" text NULL, "HeaderText2" text NULL, "PayOutRule" text NULL, "ColumnSettings" text NULL, "PaymentWageTypesSetting" text NULL);
        INSERT INTO "Rapports" VALUES (1, 'Technik');
        INSERT INTO "RapportColumns" ("RapportColumnId", "RapportId", "TimeAccountId", "Factor", "WageTypeId") VALUES (1, 1, 1, 1.5, 7), (2, 1, 1, 1.5, NULL);
        CREATE TABLE "TimeAccountUsages" ("TimeAccountUsageId" int PRIMARY KEY, "TimeAccountId" int NOT NULL, "ContractId" int NOT NULL);
        CREATE TABLE "WageTypes" ("WageTypeId" int PRIMARY KEY, "WageTypeNo" text NOT NULL, "WageTypeDescription" text NULL, "UnitId" int NULL);
        CREATE TABLE "Currencies" ("CurrencyId" int PRIMARY KEY, "CurrencyName" text NOT NULL, "Unit" int NOT NULL);
        INSERT INTO "WageTypes" VALUES (7, '1210', 'Mehrarbeit', NULL), (8, '1220', 'Mehrarbeit ab 2 Std.', NULL);
        INSERT INTO "Currencies" VALUES (1, 'Stunden', {(int)Jalbeno.DataClasses.CashCommand.CurrencyUnit.Hours});
        CREATE TABLE "DutyRosterTypes" ("DutyRosterTypeId" int PRIMARY KEY, "Name" text NOT NULL, "WorkingTimeForSickRank" int NULL);
        CREATE TABLE "DutyRosters" ("DutyRosterId" int PRIMARY KEY, "Date" date NOT NULL, "ContractId" int NOT NULL, "DutyRosterTypeId" int NOT NULL,
            "StartTime1" time NULL, "EndTime1" time NULL, "WorkingMinutes1" smallint NOT NULL DEFAULT 0,
            "MiscWorkingMinutes" smallint NOT NULL DEFAULT 0, "PaidOffWorkingMinutes" smallint NOT NULL DEFAULT 0);
        INSERT INTO "Departments" VALUES (1, 'Technik', 1);
        INSERT INTO "WorkAreas" VALUES (10, 1);
        INSERT INTO "ContractTypes" VALUES (1, 'Technik', NULL, 1);
        INSERT INTO "Contracts" VALUES (100, 1, 1, 1);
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

    public Task ExecuteAsync(string sql, string settings = null) => Execute(sql, settings);

    static async Task Execute(string sql, string settings = null)
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        if (settings != null) command.Parameters.AddWithValue("settings", settings);
        await command.ExecuteNonQueryAsync();
    }
}

/// <summary>The monthly report over a month: its formulas chosen and computed as the report (RapportMatrix) does, and the wage positions it gives.</summary>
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

    (ts_DataContract contract, ts_DataTimeAccount account, IDataDienstplanEintrag[] entries) Load(MonthlyOvertimeSettings settings)
    {
        _db.ExecuteAsync($"""DELETE FROM "TimeAccounts"; INSERT INTO "TimeAccounts" VALUES (1, 'Mehrarbeit', {(int)DefinedFormelTyp.U2_Monthly}, {(int)ts_DataTimeAccount.zkEinheit.Minuten}, @settings);""", TimeAccountSettingsSerializer.Serialize(settings)).Wait();
        ts_evt.ClearCache();
        var contract = new ts_DataContract_C(_db.Connection, 100).Single();
        var entries = new IDataDienstplanEintrag[March.NumDays];
        foreach (var day in new ts_DataDutyRoster_C(_db.Connection, new DienstplanFilter(new Zeitraum(March.Start, March.End.AddMonths(1))) { Contract = contract }, null).GetDutyDays())
            if (March.ContainsDate(day.Date)) entries[(day.Date - March.Start).Days] = day;
        return (contract, new ts_DataTimeAccount_C(_db.Connection, 1).Single(), entries);
    }

    /// <summary>The month sum (minutes) of the monthly overtime formula for the contract's March, its settings stored on the account.</summary>
    double MonthlyOvertime(MonthlyOvertimeSettings settings)
    {
        var (contract, account, entries) = Load(settings);
        var formula = RapportMatrix.GetRapportFormel(March, March, contract, contract.GetContractDepartment(March), March, entries, entries,
            new IFormulaOutputSettings[] { new ts_DataRapportColumn { TimeAccountId = 1 } }, 0, null, new double[1], account, 0, new Dictionary<string, int>(), null, null, null, null);
        formula.ComputeZulagen(new Dictionary<string, object>());
        return formula.GetZulageSum().Value;
    }

    /// <summary>The wage positions (value, wage type number) of a report column (1: with wage type 1210, 2: without) for March, as the report gives them to the payroll.</summary>
    (double, string)[] WagePositions(int columnId, bool wageTypeRequired)
    {
        var (contract, _, entries) = Load(new MonthlyOvertimeSettings { FromMinutes = 600 });
        var column = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRapportColumn_C, ts_DataRapportColumn>(columnId);
        var matrix = new RapportMatrix(March, March, new YearMonth(2024, 3), contract, contract.GetContractDepartment(March), new[] { column }, entries, entries,
            new List<ts_DataTimeAccountMonthValue>(), null, null, null, new FormulaInformationRepository(null), null, null);
        return matrix.GetBonus(0, matrix.CalculateColumnValue(0)!, wageTypeRequired, null).Select(n => (n.GetBonusValue(), n.WageType?.Number)).ToArray();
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

    [Fact]
    // 180 overtime minutes times the column's factor 1.5 are 4.5 hours: one position of the column's wage type.
    public void TheMonthValueIsOnePositionOfTheColumnsWageType()
        => Assert.Equal(new[] { (4.5, "1210") }, WagePositions(1, true));

    [Fact]
    // A column without wage type gives the payroll no position when the payroll needs wage types, else one without.
    public void AColumnWithoutWageTypeGivesPositionsOnlyWhenNoneIsRequired()
    {
        Assert.Empty(WagePositions(2, true));
        Assert.Equal(new[] { (4.5, (string)null) }, WagePositions(2, false));
    }

    [Fact]
    // The report of the month as the report manager builds it for the contract: its layout's column gives March's
    // overtime in hours times the factor.
    public void TheReportManagerBuildsTheContractsMonthReport()
    {
        var (contract, _, _) = Load(new MonthlyOvertimeSettings { FromMinutes = 600 });
        var manager = new RapportManager(new Jalbeno.Core.Interfaces.ReportPeriod(new YearMonth(2024, 3)), new[] { contract }, new FormulaInformationRepository(null), null, null);

        var report = Assert.Single(manager.Rapporte);
        Assert.Equal(new[] { 4.5, 4.5 }, Enumerable.Range(0, report.Spalten.Length).Select(report.GetColumnMonthValue).ToArray());
    }

    /// <summary>Runs SQL on the test schema and drops the cached rows.</summary>
    void Sql(string sql)
    {
        _db.ExecuteAsync(sql).Wait();
        ts_evt.ClearCache();
    }

    /// <summary>Stores a time account (formula, settings) beside the one Load stores.</summary>
    void AddAccount(int id, ts_DataTimeAccount.eFormula formula, object settings)
        => _db.ExecuteAsync($"""INSERT INTO "TimeAccounts" VALUES ({id}, 'Konto {id}', {(int)formula}, {(int)ts_DataTimeAccount.zkEinheit.Minuten}, {(settings == null ? "NULL" : "@settings")});""",
            settings == null ? null : TimeAccountSettingsSerializer.Serialize(settings)).Wait();

    [Fact]
    // A layout column whose time account is gone does not stop the month report: the other columns keep their values.
    public void AColumnWithoutTimeAccountDoesNotStopTheMonthReport()
    {
        var (contract, _, _) = Load(new MonthlyOvertimeSettings { FromMinutes = 600 });
        Sql("""INSERT INTO "RapportColumns" ("RapportColumnId", "RapportId", "Sort", "TimeAccountId", "Factor") VALUES (3, 1, 1, 99, 1);""");
        try
        {
            var manager = new RapportManager(new Jalbeno.Core.Interfaces.ReportPeriod(new YearMonth(2024, 3)), new[] { contract }, new FormulaInformationRepository(null), null, null);

            var report = Assert.Single(manager.Rapporte);
            Assert.Equal(new[] { 4.5, 4.5 }, new[] { 0, 1 }.Select(report.GetColumnMonthValue).ToArray());
        }
        finally
        {
            Sql("""DELETE FROM "RapportColumns" WHERE "RapportColumnId" = 3;""");
        }
    }

    [Fact]
    // February is closed and March has no stored values yet: the forward into April is March's 4.5 hours.
    public void TheForwardWithoutStoredMonthValuesIsTheReportsValue()
    {
        var (contract, _, _) = Load(new MonthlyOvertimeSettings { FromMinutes = 600 });
        Sql("""UPDATE "Departments" SET "MAYearMonth" = 202402;""");
        try
        {
            var forwards = RapportMatrixForwards.GetRepportForwards(new[] { contract }, new DateTime(2024, 3, 31), new FormulaInformationRepository(null), null, null);

            Assert.Equal(4.5, forwards.GetForward(contract.GetContractDepartment(March), contract.ContractType.Rapport.RapportColumns[0].TimeAccount));
        }
        finally
        {
            Sql("""UPDATE "Departments" SET "MAYearMonth" = NULL;""");
        }
    }

    [Fact]
    // Two hidden columns book into a third column's account: its month sum in hours holds both (3 h times 1.5 each).
    public void AColumnSumsTheMonthValuesOfAllHiddenColumnsBookingIntoIt()
    {
        var (contract, _, entries) = Load(new MonthlyOvertimeSettings { FromMinutes = 600 });
        AddAccount(2, DefinedFormelTyp.U2_Monthly, null);
        AddAccount(3, DefinedFormelTyp.U2_Monthly, new MonthlyOvertimeSettings { FromMinutes = 600 });
        Sql("""
            INSERT INTO "Rapports" VALUES (2, 'Sammelkonto') ON CONFLICT DO NOTHING;
            DELETE FROM "RapportColumns" WHERE "RapportId" = 2;
            INSERT INTO "RapportColumns" ("RapportColumnId", "RapportId", "Sort", "TimeAccountId", "Factor", "InOtherTimeAccountId", "Visibility")
                VALUES (21, 2, 0, 2, 1, NULL, 0), (22, 2, 1, 1, 1.5, 2, 2), (23, 2, 2, 3, 1.5, 2, 2);
            """);
        var columns = new[] { 21, 22, 23 }.Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRapportColumn_C, ts_DataRapportColumn>(id)).ToArray();

        var matrix = new RapportMatrix(March, March, new YearMonth(2024, 3), contract, contract.GetContractDepartment(March), columns, entries, entries,
            new List<ts_DataTimeAccountMonthValue>(), null, null, null, new FormulaInformationRepository(null), null, null);

        Assert.Equal(9, matrix.GetZulageSumInHour(0));
    }

    [Fact]
    // March ends the quarter: 30000 quarter minutes above 28000, less the 500 paid monthly, leave 1500 for the
    // quarterly account; the quarter-month account takes the same 1500 and does not subtract the 500 a second time.
    public void TheQuarterMonthSubtractsTheMonthlyPaidMinutesOnce()
    {
        var (contract, _, entries) = Load(new MonthlyOvertimeSettings { FromMinutes = 600 });
        AddAccount(2, DefinedFormelTyp.U2_Quarterly, new QuarterlyOvertimeSettings { FromMinutes = 28000, SubstractMonthlyHours = true });
        AddAccount(3, DefinedFormelTyp.U2_QuarterlyMonth, null);
        var quarterly = new ts_DataTimeAccount_C(_db.Connection, 2).Single();
        var quarterMonth = new ts_DataTimeAccount_C(_db.Connection, 3).Single();
        var forwards = new QuertalyForwards { QuartalWorkingMinutes = 30000, MonthlyPaidOutMinutes = 500 };

        var formula = new RapportFormelMonthly(quarterMonth, March, March, contract, entries, forwards, new[] { quarterMonth, quarterly });
        formula.ComputeZulagen(new Dictionary<string, object>());

        Assert.Equal(1500, formula.GetZulageSum().Value);
    }

    [Fact]
    // The request hours formula reports each day's minutes, but its month sum takes only the days of the accounting
    // period (March): the April day at the end of the report's days does not count.
    public void RequestHoursSumOnlyTheDaysOfTheAccountingPeriod()
    {
        Load(new MonthlyOvertimeSettings());
        AddAccount(4, ts_DataTimeAccount.eFormula.RHours, null);
        var account = new ts_DataTimeAccount_C(_db.Connection, 4).Single();
        var entries = new IDataDienstplanEintrag[32];
        foreach (var (index, minutes) in new[] { (30, 120), (31, 300) })
        {
            var day = new DutyDay(new ts_DataDutyRoster { Date = March.Start.AddDays(index) });
            var shift = day.GetWorkShift(ts_Schicht.ts_S1);
            shift.ShiftType = new ts_DataAZTypen { TimeAccountId = 4 };
            shift.WorkingMinutes = minutes;
            entries[index] = day;
        }

        var formula = new RapportFormelRHours(account, new Zeitraum(March.Start, new DateTime(2024, 4, 1)), March, null, entries);
        formula.ComputeZulagen(new Dictionary<string, object>());

        Assert.Equal(120, formula.GetZulageSum().Value);
    }
}
