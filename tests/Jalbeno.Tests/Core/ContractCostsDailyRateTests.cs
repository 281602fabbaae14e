/*
 * Builds a minimal schema with one contract type, one contract for March 2026 and one daily salary
 * rule of 100, then checks the cost calculated over the season. The fixture creates the tables
 * once for the class. The test class points the static ts_evt connection at that schema and clears
 * its cache in the constructor, so rows cached for another schema are not reused.
 */
using Jalbeno.Contract;
using Jalbeno.Contract.Budget;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Core;

/// <summary>A schema of its own with a personnel contract for March 2026 paid 100 per day by a salary rule.</summary>
public sealed class ContractCostsTestDatabase() : LegacySchemaDatabase("jalbeno_test_contract_costs")
{
    /// <summary>
    /// Module and rate kind are written from the enum values, so the rows match the values the code
    /// compares against. The salary rule's start and end dates are null, and the expected total
    /// shows that the rule then covers every day of the contract.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS jalbeno_test_contract_costs CASCADE; CREATE SCHEMA jalbeno_test_contract_costs;
        SET search_path TO jalbeno_test_contract_costs;
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "Module" int NOT NULL, "Dues" real NULL, "BudgetValueFormula" text NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "ContractSalaryRules" ("ContractSalaryRuleId" int PRIMARY KEY, "ContractId" int NOT NULL, "ContractEngagementId" int NULL,
            "AccountId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL, "SalaryPro" smallint NULL, "SalaryValue" numeric NULL, "SalaryLevelId" int NULL);
        INSERT INTO "ContractTypes" VALUES (1, 'Festvertrag', {(int)ts_Module.Personal}, NULL, NULL);
        INSERT INTO "Contracts" VALUES (1, 1, 1, '2026-03-01', '2026-03-31');
        INSERT INTO "ContractSalaryRules" VALUES (1, 1, NULL, 1, NULL, NULL, {(int)ts_DataContractEngagement.eVAbrechnung.Daily}, 100, NULL);
        """);
}

/// <summary>
/// Sharing this collection keeps these tests from running in parallel with the other classes in it
/// that also set the static ts_evt connection.
/// </summary>
[Collection(nameof(TsEvtCollection))]
public class ContractCostsDailyRateTests : IClassFixture<ContractCostsTestDatabase>
{
    readonly ContractCostsTestDatabase _db;

    public ContractCostsDailyRateTests(ContractCostsTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    [Fact]
    public void ADailyRateIsPaidForEachDayOfTheSeasonPeriod()
    {
        var contract = Assert.Single(new ts_DataContract_C(_db.Connection, 1));

        // The season runs from September 2025 to August 2026, so the contract's March dates lie
        // wholly inside it and all 31 of them count.
        var value = ContractCosts.CalculateContract(contract, new Zeitraum(new DateTime(2025, 9, 1), new DateTime(2026, 8, 31)), null, false, RehearsalCalculation.No);

        // 31 days of March at 100.
        Assert.Equal(3100, value);
    }
}
