using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Perso.Management;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>
/// A schema of its own for the year close of 2024: Anna's two contracts one after the other (2010-2019, 2020-2025), of a type with
/// 2 jubilee days from 10 years of service on (contracts at most 30 days apart count as one employment); Ben's
/// contract of a type whose leave days depend on age, without a birth date recorded.
/// </summary>
public sealed class EntitlementTestDatabase() : LegacySchemaDatabase(Schema)
{
    public const string Schema = "jalbeno_test_entitlement";

    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "OwnerGroups" ("OwnerGroupId" int PRIMARY KEY, "Name" text NOT NULL, "Modul" smallint NOT NULL);
        CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY, "LastName" text NULL, "FirstName" text NULL, "KeyName" text NULL);
        CREATE TABLE "PersonDetails" ("PersonId" int PRIMARY KEY, "DateOfBirth" date NULL);
        CREATE TABLE "PersoParameters" ("PersoParameterId" int PRIMARY KEY, "Name" text NOT NULL, "Freitage" real NOT NULL);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "PersoParameterId" int NULL,
            "EntitlementRuleModelId" int NULL, "JubileeModellId" int NULL);
        CREATE TABLE "ContractTypePeriods" ("ContractTypePeriodId" int PRIMARY KEY, "ContractTypeId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL, "OwnerGroupId" int NOT NULL,
            "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "ContractDetails" ("ContractId" int PRIMARY KEY);
        CREATE TABLE "ContractPartTimePeriods" ("ContractPartTimePeriodId" int PRIMARY KEY, "ContractId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "EntitlementRuleModels" ("EntitlementRuleModelId" int PRIMARY KEY, "Name" text NOT NULL, "TimeAccountId" int NOT NULL, "XmlSettings" text NULL);
        CREATE TABLE "EntitlementRules" ("EntitlementRuleId" int PRIMARY KEY, "EntitlementRuleModelId" int NOT NULL, "FromYear" smallint NOT NULL, "Days" double precision NOT NULL);
        CREATE TABLE "TimeAccounts" ("TimeAccountId" int PRIMARY KEY, "Name" text NOT NULL, "Formel" int NOT NULL, "Unit" int NOT NULL);
        CREATE TABLE "TimeAccountMonthValues" ("TimeAccountMonthValueId" serial PRIMARY KEY, "ContractId" int NOT NULL, "TimeAccountId" int NOT NULL,
            "ZmType" int NOT NULL, "DataValue" double precision NOT NULL, "YearMonth" int NOT NULL, "Note" text NULL, "IsManualEntry" boolean NOT NULL DEFAULT false);
        INSERT INTO "OwnerGroups" VALUES (1, 'Technik', {(int)Jalbeno.DataClasses.ts_Module.Perso});
        INSERT INTO "Persons" VALUES (1, 'Berg', 'Anna', 'Berg, Anna'), (2, 'Kurz', 'Ben', 'Kurz, Ben');
        INSERT INTO "PersoParameters" VALUES (1, 'Technik', 2);
        INSERT INTO "ContractTypes" VALUES (1, 'Jubiläum', 1, NULL, 1), (2, 'Urlaub nach Alter', 1, 2, NULL);
        INSERT INTO "Contracts" VALUES (100, 1, 1, 1, '2010-01-01', '2019-12-31'), (200, 1, 1, 1, '2020-01-01', '2025-12-31'), (300, 2, 2, 1, '2015-01-01', NULL);
        INSERT INTO "TimeAccounts" VALUES (1, 'Jubiläumstage', 1, {(int)ts_DataTimeAccount.zkEinheit.Tag}), (2, 'Urlaub', 1, {(int)ts_DataTimeAccount.zkEinheit.Tag});
        INSERT INTO "EntitlementRuleModels" VALUES (1, 'Jubiläum', 1, '<JubileeCalculationModelSettings><MaxDays>30</MaxDays></JubileeCalculationModelSettings>'),
            (2, 'Urlaub nach Alter', 2, NULL);
        INSERT INTO "EntitlementRules" VALUES (1, 1, 10, 2), (2, 2, 50, 32), (3, 2, 0, 30);
        """);
}

/// <summary>The year close's entitlements (EntitlementCalculations), booked as entitlement values in January 2024.</summary>
[Collection(nameof(Jalbeno.Tests.DataClasses.TsEvtCollection))]
public class EntitlementCalculationsDatabaseTests : IClassFixture<EntitlementTestDatabase>
{
    static readonly ts_DataYearClosePeriod Year2024 = new() { StartYearMonth = 202401, EndYearMonth = 202412 };

    public EntitlementCalculationsDatabaseTests(EntitlementTestDatabase db)
    {
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    static ts_DataContract Contract(int id) => new ts_DataContract_C(ts_evt.aktConnection, id).Single();

    static double[] Entitlements(int contractId) => new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, Contract(contractId))
        .Where(n => n.ZmType == ts_DataTimeAccountMonthValue.eZmType.Entitlement && n.YearMonth.Value == 202401).Select(n => n.DataValue).ToArray();

    [Fact]
    // The employment counts from the first of the contracts that follow each other without a longer break (2010), so
    // the current contract (2020-2025) has 14 years of service in 2024 and gets the 2 days of the 10-year step.
    public void AnniversaryDaysCountFromTheFirstContractOfTheEmployment()
    {
        var text = EntitlementCalculations.CalculateAnniversaryDays(Year2024, [Contract(200)], new ts_DataTimeAccount_C(ts_evt.aktConnection, 1).Single());

        Assert.Empty(text);
        Assert.Equal(new[] { 2d }, Entitlements(200));
    }

    [Fact]
    // Without a birth date the age-dependent leave can't be found: the person is named as missing one, and the contract is
    // neither counted as calculated nor given an entitlement.
    public void AContractWithoutBirthDateGetsNoLeaveEntitlement()
    {
        int counted = 0;
        string missingBirthday = string.Empty, missingFirstContract = string.Empty;

        EntitlementCalculations.CalculateHoliday(Year2024, ref counted, ref missingBirthday, ref missingFirstContract, [Contract(300)],
            new ts_DataTimeAccount_C(ts_evt.aktConnection, 2).Single());

        Assert.Equal((0, "Kurz, Ben"), (counted, missingBirthday));
        Assert.Empty(Entitlements(300));
    }
}
