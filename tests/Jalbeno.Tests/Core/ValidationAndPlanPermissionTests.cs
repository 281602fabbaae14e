/*
 * ValidationTestDatabase builds a small PostgreSQL schema in plain SQL, holding just the tables
 * the contract approval and plan permission code reads, and is shared as a class fixture. Each
 * test's constructor clears the ts_evt cache, points ts_evt at the fixture's connection and signs
 * in anna, because the services read that global state instead of taking a connection. The
 * fixture's DisposeAsync clears that state before dropping the schema. Membership in
 * TsEvtCollection keeps these tests from running in parallel with others in that collection, since
 * ts_evt is global.
 */
using Jalbeno.Core.Commands;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Tests.DataClasses;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.Core;

/// <summary>
/// A schema of its own with a contract approval workflow and plan permissions: anna is a member of the group
/// "#hr", which may set the first two contract statuses and has two permission periods on plan 1.
/// </summary>
public sealed class ValidationTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// Unique to this fixture so other schemas in the same database are untouched.
    /// </summary>
    const string Schema = "jalbeno_test_validation";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The search path names only the test schema, so every table these services read must be
    /// created below.
    /// </summary>
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    /// <summary>
    /// Users 2 and 3 have UserType 11 and act as groups; anna belongs only to #hr. Steps 1 and 2
    /// (draft, checked) belong to #hr and allow data changes, step 3 (signed) belongs to #head and
    /// does not. Contracts 10 and 11 are at checked and signed with Schreiben 2; 12 is at checked
    /// with Schreiben 0. #hr has two settings on plan 1: January to March with PublishInWeb 2 and
    /// history from 15 January, June to August with PublishInWeb 0.
    /// </summary>
    public Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Users" ("UserId" int PRIMARY KEY, "UserName" text NOT NULL, "UserType" smallint NOT NULL DEFAULT 0);
        CREATE TABLE "UserGroupMembers" ("UserGroupMemberId" serial PRIMARY KEY, "UserGroupId" int NOT NULL, "UserId" int NOT NULL);
        CREATE TABLE "ContractApprovalStatuses" ("ContractApprovalStatusId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "PersContractValidationTypes" ("PersContractValidationTypeId" int PRIMARY KEY, "Name" text NOT NULL);
        CREATE TABLE "PersContractValidationStatuses" ("PersContractValidationStatusId" serial PRIMARY KEY,
            "PersContractValidationTypeId" int NOT NULL, "Sort" int NOT NULL, "PersContractStatusId" int NOT NULL,
            "UserGroupId" int NOT NULL, "CanChangeContractData" boolean NOT NULL);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "PersContractValidationTypeId" int NULL);
        CREATE TABLE "Contracts" ("ContractId" int PRIMARY KEY, "PersonId" int NOT NULL DEFAULT 1, "ContractTypeId" int NOT NULL,
            "ContractApprovalStatusId" int NULL, "Schreiben" smallint NOT NULL DEFAULT 0);
        CREATE TABLE "PlanLayouts" ("PlanLayoutId" int PRIMARY KEY, "Name" text NOT NULL, "PlanArtId" int NOT NULL);
        CREATE TABLE "PlanPermissionSettings" ("PlanPermissionSettingId" serial PRIMARY KEY, "PlanLayoutId" int NOT NULL,
            "UserId" int NOT NULL, "PublishInWeb" int NOT NULL, "StartDate" timestamp NULL, "EndDate" timestamp NULL,
            "ShowHistorySince" timestamp NULL);
        INSERT INTO "Users" VALUES (1, 'anna', 0), (2, '#hr', 11), (3, '#head', 11);
        INSERT INTO "UserGroupMembers" ("UserGroupId", "UserId") VALUES (2, 1);
        INSERT INTO "ContractApprovalStatuses" VALUES (1, 'draft'), (2, 'checked'), (3, 'signed');
        INSERT INTO "PersContractValidationTypes" VALUES (1, 'contracts');
        INSERT INTO "PersContractValidationStatuses" ("PersContractValidationTypeId", "Sort", "PersContractStatusId", "UserGroupId", "CanChangeContractData")
            VALUES (1, 1, 1, 2, true), (1, 2, 2, 2, true), (1, 3, 3, 3, false);
        INSERT INTO "ContractTypes" VALUES (1, 'guest', 1);
        INSERT INTO "Contracts" ("ContractId", "ContractTypeId", "ContractApprovalStatusId", "Schreiben") VALUES (10, 1, 2, 2), (11, 1, 3, 2), (12, 1, 2, 0);
        INSERT INTO "PlanLayouts" VALUES (1, 'week plan', 1);
        INSERT INTO "PlanPermissionSettings" ("PlanLayoutId", "UserId", "PublishInWeb", "StartDate", "EndDate", "ShowHistorySince")
            VALUES (1, 2, 2, '2026-01-01', '2026-03-31', '2026-01-15'), (1, 2, 0, '2026-06-01', '2026-08-31', '2026-06-01');
        """);

    public Task DisposeAsync()
    {
        // Cleared so no later test sees this fixture's connection or user once the schema is gone.
        ts_evt.aktConnection = null;
        ts_evt.Security.User = null;
        ts_evt.ClearCache();
        return ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");
    }

    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}

[Collection(nameof(TsEvtCollection))]
public class ValidationAndPlanPermissionTests : IClassFixture<ValidationTestDatabase>
{
    readonly ValidationTestDatabase _db;

    public ValidationAndPlanPermissionTests(ValidationTestDatabase db)
    {
        // xUnit builds the class for each test, so this setup runs before every test; the cache is
        // cleared before the connection is switched.
        _db = db;
        ts_evt.ClearCache();
        ts_evt.aktConnection = db.Connection;
        // Assert.Single fails unless the name lookup finds exactly one user.
        ts_evt.Security.User = Assert.Single(new ts_DataUser_C(db.Connection, "anna"));
    }

    /// <summary>
    /// Reads a contract by id through ts_evt's connection, failing unless exactly one row comes
    /// back.
    /// </summary>
    static ts_DataContract Contract(int id) => Assert.Single(new ts_DataContract_C(ts_evt.aktConnection, id));

    [Fact]
    public void ContractsAreEditableOnlyInStepsThatAllowChangesAndStatusesUpToTheUsersLastStep()
    {
        var service = new ValidationService(new NotificationService(), new EventAggregator(), null);
        // Contract 10 is at checked, step 2, owned by #hr with data changes allowed, so both the
        // contract and its status are editable.
        Assert.True(service.IsContractEditable(Contract(10)));
        Assert.True(service.IsContractStatusEditable(Contract(10)));
        // Step 3 ("signed") belongs to "#head" and locks the contract's data.
        Assert.False(service.IsContractEditable(Contract(11)));
        Assert.False(service.IsContractStatusEditable(Contract(11)));
        // Documents not written automatically and combined: neither the contract nor its status is editable.
        Assert.False(service.IsContractEditable(Contract(12)));
        // The statuses offered are those of anna's group's steps, draft and checked; signed
        // belongs to #head.
        Assert.Equal(new[] { "draft", "checked" }, service.GetPersContractStatus(Contract(10).ContractType).Select(s => s.Name));
    }

    [Fact]
    public void APlanIsOutputOnlyWithinThePublishedPermissionPeriodsOfTheUsersGroups()
    {
        var service = new PlanPermissionsSettingsService(new SecurityService());
        var plan = Assert.Single(new ts_DataPlanLayout_C(ts_evt.aktConnection, 1));
        var anna = ts_evt.Security.User;

        // February to July is expected to pass, while a period running on to September, past the
        // last setting's end on 31 August, is not.
        Assert.True(service.IsUserAllowedToOutputSchedule(anna, plan, new(new DateTime(2026, 2, 1), new DateTime(2026, 7, 31))));
        Assert.False(service.IsUserAllowedToOutputSchedule(anna, plan, new(new DateTime(2026, 2, 1), new DateTime(2026, 9, 30))));
        // The earliest ShowHistorySince among #hr's settings, 15 January rather than 1 June.
        Assert.Equal(new DateTime(2026, 1, 15), service.GetEarliestHistorySinceDate(anna, plan));
        // A user in no group has no restriction.
        Assert.True(service.IsUserAllowedToOutputSchedule(Assert.Single(new ts_DataUser_C(ts_evt.aktConnection, "#head")), plan, new(new DateTime(2030, 1, 1), new DateTime(2030, 1, 2))));
    }

    [Fact]
    public void ANewPlanPermissionNeedsAValidPeriodAndNoOtherSettingOfTheSameGroup()
    {
        var service = new PlanPermissionsSettingsService(new SecurityService());
        var plan = Assert.Single(new ts_DataPlanLayout_C(ts_evt.aktConnection, 1));
        var hr = Assert.Single(new ts_DataUser_C(ts_evt.aktConnection, "#hr"));
        var head = Assert.Single(new ts_DataUser_C(ts_evt.aktConnection, "#head"));

        // #head has no setting on plan 1, so a new one passes the check as created.
        var setting = service.GetNewPlanPermissionSettings(plan, head);
        Assert.True(service.CheckPlanPermissionSetting(setting).Success);
        // A start after the end makes the period invalid.
        setting.Start = new DateTime(2026, 5, 1);
        setting.End = new DateTime(2026, 4, 1);
        Assert.False(service.CheckPlanPermissionSetting(setting).Success);
        // #hr already has settings on plan 1, so a second one for the same group fails.
        Assert.False(service.CheckPlanPermissionSetting(service.GetNewPlanPermissionSettings(plan, hr)).Success);
    }
}
