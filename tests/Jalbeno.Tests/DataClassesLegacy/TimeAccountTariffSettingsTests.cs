/*
 * Builds a PostgreSQL schema of its own for time accounts, their per-tariff settings and contract
 * types, and checks which stored settings an account hands back for a contract. The seed maps
 * contract type 1 to PersoParameterId 10 and type 2 to 20; a tariff settings row exists only for
 * TarifId 20. So type 2 gets the tariff's 1800 and type 1 falls back to the account's own 2400.
 * The fixture resets the global ts_evt connection and cache when it is disposed.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.DataClassesLegacy;

/// <summary>A schema of its own with the tables of time accounts, their tariff settings and contract types.</summary>
public sealed class TimeAccountTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// The same name is used for creating, searching and dropping the schema.
    /// </summary>
    const string Schema = "jalbeno_test_dc_timeaccounts";
    /// <summary>
    /// JALBENO_TEST_DB overrides the local default server.
    /// </summary>
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The search path lets the data classes read the unqualified table names from this schema.
    /// </summary>
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    /// <summary>
    /// Dropping first removes leftovers of an earlier run that did not reach DisposeAsync.
    /// </summary>
    public Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "TimeAccounts" ("TimeAccountId" int PRIMARY KEY, "Name" text NOT NULL, "Formel" int NOT NULL, "Settings" text NULL);
        CREATE TABLE "TimeAccountTarifSettings" ("TimeAccountTarifSettingId" serial PRIMARY KEY, "TimeAccountId" int NOT NULL,
            "TarifId" int NOT NULL, "Xmlsettings" text NULL);
        CREATE TABLE "ContractTypes" ("ContractTypeId" int PRIMARY KEY, "Name" text NOT NULL, "PersoParameterId" int NOT NULL);
        INSERT INTO "ContractTypes" VALUES (1, 'Tarif A', 10), (2, 'Tarif B', 20);
        """);

    public Task DisposeAsync()
    {
        // The global connection and cache are reset before the schema goes away, so later fixtures
        // do not read from it.
        ts_evt.aktConnection = null;
        ts_evt.ClearCache();
        return ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");
    }

    public async Task ExecuteAsync(string sql, params object[] values)
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        // Values bind in order as p0, p1 and so on, matching @p0 and @p1 in the SQL.
        for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i]);
        await command.ExecuteNonQueryAsync();
    }
}

[Collection(nameof(Jalbeno.Tests.DataClasses.TsEvtCollection))]
public class TimeAccountTariffSettingsTests : IClassFixture<TimeAccountTestDatabase>
{
    readonly TimeAccountTestDatabase _db;

    public TimeAccountTariffSettingsTests(TimeAccountTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
        // Clearing the cache drops contract types and other data other fixtures may have cached.
        ts_evt.ClearCache();
    }

    [Fact]
    public async Task TheTariffsOwnSettingsWinOverTheAccountsAndOtherKindsGiveNull()
    {
        var own = TimeAccountSettingsSerializer.Serialize(new WeeklyOvertimeSettings { FromMinutes = 2400 });
        var tariffs = TimeAccountSettingsSerializer.Serialize(new WeeklyOvertimeSettings { FromMinutes = 1800 });
        // @p0 is account 1's own Settings and @p1 the settings stored for tariff 20.
        await _db.ExecuteAsync("""
            INSERT INTO "TimeAccounts" VALUES (1, 'Wochenüberstunden', 1215, @p0);
            INSERT INTO "TimeAccountTarifSettings" ("TimeAccountId", "TarifId", "Xmlsettings") VALUES (1, 20, @p1);
            """, own, tariffs);
        var account = Assert.Single(new ts_DataTimeAccount_C(_db.Connection, 1));

        // Contract type 1 leads to tariff 10, which has no row, so the account's own 2400 is
        // returned.
        Assert.Equal(2400, account.GetTimeAccountTarifSettings<WeeklyOvertimeSettings>(new ts_DataContract { ContractTypeId = 1 })!.FromMinutes);
        Assert.Equal(1800, account.GetTimeAccountTarifSettings<WeeklyOvertimeSettings>(new ts_DataContract { ContractTypeId = 2 })!.FromMinutes);
        // The stored settings are weekly ones, so asking for the monthly kind yields null.
        Assert.Null(account.GetTimeAccountTarifSettings<MonthlyOvertimeSettings>(new ts_DataContract { ContractTypeId = 2 }));
    }
}
