/*
 * Checks the person, contract and salary-rule loaders and their filters against the schema
 * PersonalTestDatabase builds on LegacySchemaDatabase. It also checks, without a database, how
 * FeeRuleSettings survives a round trip and matches activities. Seed data: person 3 is inactive
 * and person 4 has no contract. Contract 11 (person 1) runs from 2024-08-01 to 2025-07-31,
 * contract 12 (person 2) ended on 2024-07-31, 13 (person 3) is open on both sides, and 14 (person
 * 5) runs from 2024-08-01 with no end. Each test instance points ts_evt.aktConnection at the
 * fixture and clears the cache.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.DataClasses;

/// <summary>A schema of its own with the persons, contracts and salary rules tables (named as the EF model names them).</summary>
public sealed class PersonalTestDatabase() : LegacySchemaDatabase(Schema)
{
    /// <summary>
    /// A const so it can be passed to the base constructor, which uses it for the Search Path and
    /// for the final drop.
    /// </summary>
    public const string Schema = "jalbeno_test_personal";

    /// <summary>
    /// Starting with DROP SCHEMA lets a rerun begin from a clean schema. Contracts 12 and 14 are
    /// the ones of type 2; role 7 is engaged only through engagement 21 of contract 11.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Salutations" ("SalutationId" int PRIMARY KEY, "Name" text NOT NULL, "SalutationType" smallint NOT NULL);
        CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY, "FirstName" text NOT NULL, "LastName" text NOT NULL,
            "SalutationId" int NOT NULL, "IsInactive" boolean NOT NULL DEFAULT false, "OwnerGroupId" int NOT NULL DEFAULT 1);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "ContractTypesCategory" smallint NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL, "ContractTypeId" int NOT NULL,
            "OwnerGroupId" int NOT NULL DEFAULT 1, "StartDate" date NULL, "EndDate" date NULL, "IsCanceled" boolean NOT NULL DEFAULT false,
            "CurrencyRate" double precision NULL);
        CREATE TABLE "ContractEngagements" ("ContractEngagementId" int PRIMARY KEY, "ContractId" int NOT NULL, "RoleId" int NULL,
            "ProductionId" int NULL, "StartDate" date NULL, "EndDate" date NULL);
        CREATE TABLE "ContractSalaryRules" ("ContractSalaryRuleId" int PRIMARY KEY, "ContractId" int NOT NULL, "ContractEngagementId" int NULL,
            "AccountId" int NOT NULL, "StartDate" date NULL, "EndDate" date NULL, "SalaryValue" numeric NULL, "SalaryPro" smallint NULL);
        CREATE TABLE "Roles" ("RoleId" int PRIMARY KEY, "Name" text NOT NULL, "ProductionId" int NOT NULL);
        INSERT INTO "Roles" VALUES (7, 'Tosca', 1), (8, 'Aida', 2);
        INSERT INTO "Salutations" VALUES (1, 'Frau', 2), (2, 'Firma', 3);
        INSERT INTO "ContractTypes" VALUES (1, 'Ensemble', 0), (2, 'Gast', 1);
        INSERT INTO "Persons" ("PersonId", "FirstName", "LastName", "SalutationId", "IsInactive") VALUES
            (1, 'Anna', 'Alt', 1, false), (2, 'Berta', 'Bach', 1, false), (3, 'Clara', 'Cramer', 1, true),
            (4, 'Dora', 'Dorn', 1, false), (5, '', 'Bühnenbau GmbH', 2, false);
        INSERT INTO "Contracts" ("ContractId", "PersonId", "ContractTypeId", "StartDate", "EndDate") VALUES
            (11, 1, 1, '2024-08-01', '2025-07-31'), (12, 2, 2, '2023-08-01', '2024-07-31'), (13, 3, 1, NULL, NULL),
            (14, 5, 2, '2024-08-01', NULL);
        INSERT INTO "ContractEngagements" VALUES (21, 11, 7, NULL, '2024-10-01', '2024-12-31'), (22, 12, 8, NULL, NULL, NULL);
        INSERT INTO "ContractSalaryRules" VALUES
            (31, 11, NULL, 1, NULL, NULL, 3000, 1), (32, 11, 21, 1, '2024-09-01', NULL, 250, 0), (33, 12, NULL, 1, NULL, NULL, 100, 3);
        """);
}

[Collection(nameof(TsEvtCollection))]
public class PersonalFilterDatabaseTests : IClassFixture<PersonalTestDatabase>
{
    readonly PersonalTestDatabase _db;

    public PersonalFilterDatabaseTests(PersonalTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    /// <summary>
    /// Sorting makes the comparisons independent of the order in which the loader returns persons.
    /// </summary>
    static int[] Ids(IEnumerable<ts_DataPerson> persons) => persons.Select(p => p.PersonId).OrderBy(n => n).ToArray();

    [Fact]
    public void PersonFilterNarrowsByKeysActiveFlagAndCompany()
    {
        // Key strings with spaces after commas, as in "1, 3,5", are still read as ids 1, 3 and 5.
        Assert.Equal(new[] { 1, 3, 5 }, Ids(new ts_DataPerson_C(_db.Connection, new PersonFilter("1, 3,5"))));
        // Only inactive person 3 is dropped; company 5 counts as active.
        Assert.Equal(new[] { 1, 2, 4, 5 }, Ids(new ts_DataPerson_C(_db.Connection, new PersonFilter { ActiveInactiveFilter = FilterActiveInactivePersons.Active })));
        // PersonOnly drops 5; inactive 3 stays because the active filter is not set here.
        Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(new ts_DataPerson_C(_db.Connection, new PersonFilter { CompanyOrPerson = PersonFilter.CompanyPerson.PersonOnly })));
    }

    [Fact]
    public void PersonFilterKeepsPersonsWithAContractOfTheTypesInThePeriodAndOptionallyThoseWithoutAny()
    {
        var types = new ts_DataContractType_C(_db.Connection).ToList();
        // With every contract type and September 2024, a person is kept if any contract overlaps
        // the period, including one with open dates.
        var filter = new PersonFilter { ContractTypes = types, Period = new Zeitraum(new DateTime(2024, 9, 1), new DateTime(2024, 9, 30)) };
        // 2's contract ended before the period; 3's contract is open on both sides; 4 has none.
        Assert.Equal(new[] { 1, 3, 5 }, Ids(new ts_DataPerson_C(_db.Connection, filter)));

        // Only type 2 now, so persons 1 and 3 (type 1 only) drop out and 2's type-2 contract ended
        // before September. WithNoContract adds person 4, giving 4 and 5.
        filter.ContractTypes = types.Where(t => t.ContractTypeId == 2).ToList();
        filter.WithNoContract = true;
        Assert.Equal(new[] { 4, 5 }, Ids(new ts_DataPerson_C(_db.Connection, filter)));
    }

    [Fact]
    public void ContractFilterSelectsByContractTypeCategoryAndEngagedRole()
    {
        // ts_evt.aktConnection is the fixture's connection here, since the constructor set it.
        static int[] Contracts(ContractFilter f) => new ts_DataContract_C(ts_evt.aktConnection, f).Select(c => c.ContractId).OrderBy(n => n).ToArray();

        // FeeContract yields the two type-2 contracts, 12 and 14; All yields every contract
        // whatever its type's category.
        Assert.Equal(new[] { 12, 14 }, Contracts(new ContractFilter { ContractTypeTypes = new[] { ts_DataContractType.ts_ContractTypesCategory.FeeContract } }));
        Assert.Equal(new[] { 11, 12, 13, 14 }, Contracts(new ContractFilter { ContractTypeTypes = new[] { ts_DataContractType.ts_ContractTypesCategory.All } }));
        var tosca = new ts_DataRole_C(_db.Connection).Where(r => r.RoleId == 7).ToList();
        Assert.Equal(new[] { 11 }, Contracts(new ContractFilter { Roles = tosca }));
        // An empty role list selects no contracts rather than all of them.
        Assert.Empty(Contracts(new ContractFilter { Roles = Array.Empty<ts_DataRole>() }));
    }

    [Fact]
    public void SalaryRulesOfAContractAndOfItsEngagementAreKeptApartAndLimitedToTheEngagement()
    {
        var contract = new ts_DataContract_C(_db.Connection, 11).Single();

        // Contract-level rules leave out rule 32, which belongs to engagement 21.
        Assert.Equal(new[] { 31 }, contract.ContractSalaryRules.Select(r => r.ContractSalaryRuleId));
        var engagement = contract.ContractEngagements.Single();
        var rule = Assert.Single(engagement.ContractSalaryRules);
        Assert.Equal(32, rule.ContractSalaryRuleId);
        // The rule starts before the engagement and is open at its end: in force it is only while the engagement runs.
        Assert.Equal(new Zeitraum(new DateTime(2024, 10, 1), new DateTime(2024, 12, 31)), rule.EffectivPeriod);
        // Rule 31 has no dates of its own, so its effective period is the whole contract period,
        // 2024-08-01 to 2025-07-31.
        Assert.Equal(new Zeitraum(new DateTime(2024, 8, 1), new DateTime(2025, 7, 31)), contract.ContractSalaryRules[0].EffectivPeriod);
    }
}

public class FeeRuleSettingsTests
{
    [Theory]
    [InlineData(new string[0], 4, true)]
    [InlineData(new[] { "all" }, 4, true)]
    [InlineData(new[] { "at:3", "at:5" }, 5, true)]
    [InlineData(new[] { "at:3", "ct:4" }, 4, false)]
    public void ActivityRuleKeepsTheNamedActivityTypesOrAllWithoutSelection(string[] names, int activityTypeId, bool expected)
    {
        // The settings go through Serialize and Parse, so the checks cover the round trip;
        // UseMaskTimes shows a flag survives it.
        var settings = FeeRuleSettings.Parse(new FeeRuleSettings { ActivityTypeNames = names.ToList(), UseMaskTimes = true }.Serialize());

        Assert.True(settings.UseMaskTimes);
        // No names or "all" match any type, and "at:5" matches type 5, but "ct:4" does not match
        // activity type 4.
        Assert.Equal(expected, settings.CheckActivityRule(new ts_DataActivity { ActivityTypeId = activityTypeId }));
    }
}
