/*
 * Builds a PostgreSQL schema of its own and checks the table layout of the time account report
 * against it. The schema holds two departments with one contract and one person each, plus a March
 * 2024 correction of 5 and 7 on one time account kept in hours. InitializeAsync drops and
 * recreates the schema and sets search_path, so the tables and inserts that follow land in it.
 * Before each test the class points the static ts_evt connection at the fixture and clears its
 * cache. The test then loads the month's contracts, puts the one account into the settings, builds
 * the document and compares the rows of the last table with the expected department blocks and
 * total.
 */
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;
using Jalbeno.Perso.Report;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.PersoReport;

/// <summary>A schema of its own with two departments of one contract each and a correction on their time account in March 2024.</summary>
public sealed class TimeAccountReportTestDatabase() : LegacySchemaDatabase(Schema)
{
    /// <summary>
    /// The name is passed to the base constructor and put into every statement, and DROP ...
    /// CASCADE lets a repeated run start from an empty schema.
    /// </summary>
    public const string Schema = "jalbeno_test_timeaccountreport";

    /// <summary>
    /// The enum values are cast to int so the stored codes are the ones the data classes compare
    /// against. Contract 100 reaches department 1 through work area 10, and contract 200 reaches
    /// department 2 through work area 20. Contracts and contract departments have no start or end
    /// dates. YearMonth is stored as yyyymm, so 202403 is March 2024.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Departments" ("DepartmentId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1);
        CREATE TABLE "WorkAreas" ("WorkAreaId" int PRIMARY KEY, "DepartmentId" int NOT NULL);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "PersoParameterId" int NULL);
        CREATE TABLE "PersoParameters" ("PersoParameterId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "ContractDepartments" ("ContractDepartmentId" int PRIMARY KEY, "ContractId" int NOT NULL, "WorkAreaId" int NOT NULL,
            "StartDate" date NULL, "EndDate" date NULL, "IsMainWorkArea" boolean NOT NULL DEFAULT true);
        CREATE TABLE "ContractPartTimePeriods" ("ContractPartTimePeriodId" int PRIMARY KEY, "ContractId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "ContractTypePeriods" ("ContractTypePeriodId" int PRIMARY KEY, "ContractTypeId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY, "LastName" text NULL, "FirstName" text NULL, "PersonnelNo" text NULL);
        CREATE TABLE "TimeAccounts" ("TimeAccountId" int PRIMARY KEY, "Name" text NOT NULL, "Formel" int NOT NULL, "Unit" int NOT NULL);
        CREATE TABLE "TimeAccountMonthValues" ("TimeAccountMonthValueId" int PRIMARY KEY, "ContractId" int NOT NULL, "TimeAccountId" int NOT NULL,
            "ZmType" int NOT NULL, "DataValue" double precision NOT NULL, "YearMonth" int NOT NULL);
        CREATE TABLE "YearClosePeriods" ("YearClosePeriodId" int PRIMARY KEY, "DepartmentId" int NOT NULL, "YearCloseTypeId" int NOT NULL,
            "StartYearMonth" int NOT NULL, "EndYearMonth" int NOT NULL);
        CREATE TABLE "DutyRosterTypes" ("DutyRosterTypeId" int PRIMARY KEY, "Name" text NOT NULL, "WorkingTimeForSickRank" int NULL);
        CREATE TABLE "DutyRosters" ("DutyRosterId" int PRIMARY KEY, "Date" date NOT NULL, "ContractId" int NOT NULL, "DutyRosterTypeId" int NOT NULL);
        INSERT INTO "Departments" VALUES (1, 'Technik', 1), (2, 'Maske', 1);
        INSERT INTO "WorkAreas" VALUES (10, 1), (20, 2);
        INSERT INTO "ContractTypes" VALUES (1, 'Technik', NULL);
        INSERT INTO "Contracts" VALUES (100, 1, 1, NULL, NULL), (200, 2, 1, NULL, NULL);
        INSERT INTO "ContractDepartments" VALUES (1, 100, 10, NULL, NULL, true), (2, 200, 20, NULL, NULL, true);
        INSERT INTO "Persons" VALUES (1, 'Berg', 'Anna', '4711'), (2, 'Kurz', 'Ben', '4712');
        INSERT INTO "TimeAccounts" VALUES (1, 'Überstunden', 1, {(int)ts_DataTimeAccount.zkEinheit.Std});
        INSERT INTO "TimeAccountMonthValues" VALUES (1, 100, 1, {(int)ts_DataTimeAccountMonthValue.eZmType.Correction}, 5, 202403),
            (2, 200, 1, {(int)ts_DataTimeAccountMonthValue.eZmType.Correction}, 7, 202403);
        INSERT INTO "DutyRosterTypes" VALUES (0, 'Arbeitsplan', NULL);
        """);
}

/// <summary>The time account report (table layout): one block a department with its people and their sum, then the total.</summary>
[Collection(nameof(Jalbeno.Tests.DataClasses.TsEvtCollection))]
public class TimeAccountReportDatabaseTests : IClassFixture<TimeAccountReportTestDatabase>
{
    /// <summary>
    /// This runs before each test. The shared static connection and cache are reset so that data
    /// classes read this schema and not rows cached from another fixture. The collection attribute
    /// keeps the classes that share ts_evt from running in parallel.
    /// </summary>
    public TimeAccountReportDatabaseTests(TimeAccountReportTestDatabase db)
    {
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    /// <summary>
    /// Formats with two decimals in the current culture, so under en-US 12 becomes "12.00".
    /// </summary>
    static string N2(double value) => value.ToString("N2");

    [Fact]
    // Each department lists only its own people, so its sum is its people's March value and the total adds both once.
    public void EachDepartmentListsOnlyItsOwnContracts()
    {
        var month = new YearMonth(2024, 3);
        // Filters the contracts to the March 2024 period and sorts them by id, so contract 100
        // comes before contract 200.
        var contracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter { Period = month.GetZeitraum() }).OrderBy(n => n.ContractId).ToList();
        var settings = new TimeAccountReportSettingsModel();
        // Only account 1 goes into the settings, and column 4 of the report is compared with its
        // value.
        settings.Accounts.Add(new ts_DataTimeAccount_C(ts_evt.aktConnection, 1).Single());

        var document = new TimeAccountReportBuilder(null).CreateDocument(new RalviViaDocumentParameter(new ReportPeriod(month), contracts, string.Empty, string.Empty), settings);

        // Below the two header rows: a department's title, its people and its sum row; the account's March value is column 4.
        var table = document.Elements.OfType<TableElement>().Last();
        // Skip(2) drops the two header rows, and each remaining row is reduced to the text of its
        // first and fifth cell.
        var rows = table.Rows.Cast<RowElement>().Skip(2).Select(r => (r.Cells[0].Text, r.Cells[4].Text)).ToArray();
        // Department 1 gives a title row, a row for personnel number 4711 with 5, and a sum row of
        // 5. Department 2 gives the same with 4712 and 7. The total row adds 5 + 7 = 12, so each
        // department counts only its own contract.
        Assert.Equal(new[] { ("Technik", "Technik"), ("4711", N2(5)), ("Technik", N2(5)), ("Maske", "Maske"), ("4712", N2(7)), ("Maske", N2(7)), ("Summe", N2(12)) }, rows);
    }
}
