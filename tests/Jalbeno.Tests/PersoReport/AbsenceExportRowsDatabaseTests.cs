/*
 * Sets up a PostgreSQL schema with two scheduling-module contracts, accounts 1 and 2, and four
 * person statuses in March 2024, then tests the data behind the absence export. The first test
 * fetches the report data for account 1 with empty entries turned off. It checks that only
 * contract 100 is returned, with one entry per status booking to that account. The second test
 * builds an entry by hand with its absence in the third slot. It then calls the provider's
 * non-public ExportDataToFile by reflection and checks the single line written.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;
using Jalbeno.Perso.Report;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.PersoReport;

/// <summary>A schema of its own with two staff contracts of the scheduling module and their absences (person statuses) in March 2024.</summary>
public sealed class AbsenceExportTestDatabase() : LegacySchemaDatabase(Schema)
{
    /// <summary>
    /// Name of the schema that each initialisation drops and recreates, so every run starts from
    /// the same rows.
    /// </summary>
    public const string Schema = "jalbeno_test_absenceexport";

    /// <summary>
    /// Contracts get only three columns, so their dates stay NULL and IsCanceled false. Shift type
    /// 10 books to account 1 and 20 to account 2. Status 4 carries a manual day count of 0.5.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Departments" ("DepartmentId" int PRIMARY KEY, "Name" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1);
        CREATE TABLE "WorkAreas" ("WorkAreaId" int PRIMARY KEY, "DepartmentId" int NOT NULL);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "Module" smallint NOT NULL, "PersoParameterId" int NULL);
        CREATE TABLE "PersoParameters" ("PersoParameterId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL, "IsCanceled" boolean NOT NULL DEFAULT false);
        CREATE TABLE "ContractDepartments" ("ContractDepartmentId" int PRIMARY KEY, "ContractId" int NOT NULL, "WorkAreaId" int NOT NULL,
            "StartDate" date NULL, "EndDate" date NULL, "IsMainWorkArea" boolean NOT NULL DEFAULT true);
        CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY, "LastName" text NULL, "FirstName" text NULL, "PersonnelNo" text NULL);
        CREATE TABLE "TimeAccounts" ("TimeAccountId" int PRIMARY KEY, "Name" text NOT NULL, "Formel" int NOT NULL, "Unit" int NOT NULL DEFAULT 2);
        CREATE TABLE "ShiftTypes" ("ShiftTypeId" int PRIMARY KEY, "Name" text NOT NULL, "TimeAccountId" int NOT NULL);
        CREATE TABLE "PersonStatuses" ("PersonStatusId" int PRIMARY KEY, "PersonId" int NOT NULL, "ShiftTypeId" int NOT NULL,
            "StartDate" date NOT NULL, "EndDate" date NOT NULL, "ApprovalStatus" smallint NOT NULL DEFAULT 0, "ManualDayCount" double precision NULL);
        CREATE TABLE "YearClosePeriods" ("YearClosePeriodId" int PRIMARY KEY, "DepartmentId" int NOT NULL, "YearCloseTypeId" int NOT NULL,
            "StartYearMonth" int NOT NULL, "EndYearMonth" int NOT NULL);
        CREATE TABLE "DutyRosterTypes" ("DutyRosterTypeId" int PRIMARY KEY, "Name" text NOT NULL, "WorkingTimeForSickRank" int NULL);
        CREATE TABLE "DutyRosters" ("DutyRosterId" int PRIMARY KEY, "Date" date NOT NULL, "ContractId" int NOT NULL, "DutyRosterTypeId" int NOT NULL,
            "ShiftTypeId1" int NOT NULL DEFAULT 0, "ShiftTypeId2" int NOT NULL DEFAULT 0, "ShiftTypeId3" int NOT NULL DEFAULT 0);
        INSERT INTO "Departments" VALUES (1, 'Technik', 1);
        INSERT INTO "WorkAreas" VALUES (10, 1);
        INSERT INTO "ContractTypes" VALUES (1, 'Gast', {(int)Jalbeno.DataClasses.ts_Module.Dispo}, NULL);
        INSERT INTO "Contracts" ("ContractId", "PersonId", "ContractTypeId") VALUES (100, 1, 1), (200, 2, 1);
        INSERT INTO "ContractDepartments" VALUES (1, 100, 10, NULL, NULL, true), (2, 200, 10, NULL, NULL, true);
        INSERT INTO "Persons" VALUES (1, 'Berg', 'Anna', '4711'), (2, 'Kurz', 'Ben', '4712');
        INSERT INTO "TimeAccounts" VALUES (1, 'Krank', 3011, 2), (2, 'Sonstiges', 1, 2);
        INSERT INTO "ShiftTypes" VALUES (10, 'krank', 1), (20, 'Termin', 2);
        INSERT INTO "DutyRosterTypes" VALUES (0, 'Arbeitsplan', NULL);
        INSERT INTO "PersonStatuses" ("PersonStatusId", "PersonId", "ShiftTypeId", "StartDate", "EndDate", "ManualDayCount") VALUES
            (1, 1, 10, '2024-03-04', '2024-03-06', NULL), (2, 1, 20, '2024-03-10', '2024-03-10', NULL), (3, 2, 20, '2024-03-11', '2024-03-12', NULL),
            (4, 1, 10, '2024-03-20', '2024-03-20', 0.5);
        """);
}

/// <summary>The entries the absence data export (AbsentData 1.1) writes its rows from: the report data of the chosen accounts.</summary>
[Collection(nameof(Jalbeno.Tests.DataClasses.TsEvtCollection))]
public class AbsenceExportRowsDatabaseTests : IClassFixture<AbsenceExportTestDatabase>
{
    /// <summary>
    /// The whole of March 2024, used both as the contract filter period and as the report period.
    /// </summary>
    static readonly Zeitraum March = new(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

    /// <summary>
    /// Points the shared static connection at this fixture's schema and clears the cache, so no
    /// rows cached from another connection are reused.
    /// </summary>
    public AbsenceExportRowsDatabaseTests(AbsenceExportTestDatabase db)
    {
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    [Fact]
    // As the export asks (no empty entries): only statuses booking to the chosen account make entries, each with its
    // days (or its manual day count); a person with none of them gives no rows at all.
    public void OnlyStatusesOfTheChosenAccountsGiveRows()
    {
        // Ordered by id, so FetchData gets its contracts in the same order on every run.
        var contracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter { Period = March }).OrderBy(n => n.ContractId).ToList();
        var data = new UrlaubsReportData(null);
        // With ShowEmptyEntries off, a contract without entries of the chosen accounts is expected
        // to be left out, as contract 200 is.
        var settings = new UrlaubReportSettings { ShowEmptyEntries = false, ShowVacationData = false };
        // Only account 1 is chosen, so statuses 1 and 4 (shift type 10) count, while statuses 2
        // and 3 (shift type 20, account 2) do not.
        settings.TimeAccounts.Add(new ts_DataTimeAccount_C(ts_evt.aktConnection, 1).Single());
        data.Settings = settings;

        var persons = data.FetchData(contracts, March, false);

        var person = Assert.Single(persons);
        Assert.Equal(100, person.Vetrag.ContractId);
        // Status 1 runs from 4 to 6 March, three days, giving 3.0. Status 4 covers one day, but
        // its manual day count of 0.5 is used instead.
        Assert.Equal(new[] { ("krank", 3.0), ("krank", 0.5) }, person.Eintraege.Select(n => (((ts_DataAZTypen)n.Aztyp1).Name, n.Anzahl1)).ToArray());
    }

    [Fact]
    // An entry whose absence sits in its third slot (third shift of the day) still gives its row in the file.
    public void TheThirdSlotOfAnEntryIsExported()
    {
        var contract = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter { Period = March }).Single(n => n.ContractId == 100);
        // Von and Bis are both 1 March. Only slot 3 is filled, with shift type 10 and a count of
        // 1, so slots 1 and 2 stay empty.
        var entry = new UrlaubsReportData.Eintrag { Von = March.Start, Bis = March.Start, Aztyp3 = new ts_DataAZTypen_C(ts_evt.aktConnection, 10).Single(), Anzahl3 = 1 };
        var person = new UrlaubsReportData.Person { Vetrag = contract, Eintraege = { entry } };
        // GetTempFileName creates an empty file, which the export then writes into.
        string file = Path.GetTempFileName();

        // The method is found with NonPublic | Instance and invoked on a new provider with a
        // one-person list and the file path.
        typeof(Jalbeno.Perso.Export.Provider.AbsentData.v_1_1.AbsentDataExportProvider)
            .GetMethod("ExportDataToFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
            .Invoke(new Jalbeno.Perso.Export.Provider.AbsentData.v_1_1.AbsentDataExportProvider(), new object[] { new List<UrlaubsReportData.Person> { person }, file });

        // Assert.Single fails if the file is empty or holds more than one line.
        var row = Assert.Single(File.ReadAllLines(file));
        File.Delete(file);
        // The row begins with 4711, the personnel number of contract 100's person, then the shift
        // type's name, each followed by a semicolon.
        Assert.StartsWith("4711;krank;", row);
    }
}
