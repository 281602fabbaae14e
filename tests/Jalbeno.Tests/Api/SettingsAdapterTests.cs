using Jalbeno.ApiServer.Settings;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Tests.DataClasses;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.Api;

/// <summary>
/// A web table's layout is kept among the current user's settings; its dictionaries must come back whole.
/// </summary>
[Collection(nameof(TsEvtCollection))]
public class SettingsAdapterTests : IAsyncLifetime
{
    const string Schema = "jalbeno_test_api_settings";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    readonly TsDBA _connection = new($"{Server};Search Path={Schema}");

    public async Task InitializeAsync()
    {
        await ExecuteAsync($"""
            DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
            CREATE TABLE "Settings" ("SettingId" serial PRIMARY KEY, "Section" text NULL, "KeyName" text NULL, "Context" text NULL,
                "DataValue" text NULL, "IsGlobalSetting" boolean NOT NULL DEFAULT false,
                "LM" timestamp NOT NULL, "UM" int NULL, "LC" timestamp NOT NULL, "UC" int NULL);
            CREATE TABLE "Users" ("UserId" serial PRIMARY KEY, "UserName" text NOT NULL, "UserType" smallint NOT NULL DEFAULT 0,
                "PersonId" int NULL, "IsInactive" boolean NOT NULL DEFAULT false, "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
            INSERT INTO "Users" ("UserId", "UserName") VALUES (1, 'anna'), (2, 'ben');
            """);
        ts_evt.aktConnection = _connection;
    }

    public Task DisposeAsync()
    {
        ts_evt.Security.User = null;
        ts_evt.aktConnection = null;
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

    [Fact]
    public void ALayoutIsReadBackWholeByItsUserAndByNoOtherUser()
    {
        ts_evt.Security.User = Assert.Single(new ts_DataUser_C(_connection, "anna"));
        Assert.Null(new SettingsAdapter("Productions.RolesTable").GetUserSetting());

        var layout = new MantineReactTableSettings(new() { ["note"] = false }, new() { ["title"] = 240 }, ["title", "note"], "xs");
        new SettingsAdapter("Productions.RolesTable").SetUserSetting(layout);

        var read = new SettingsAdapter("Productions.RolesTable").GetUserSetting();
        Assert.NotNull(read);
        Assert.Equal(layout.ColumnVisibility, read.ColumnVisibility);
        Assert.Equal(layout.ColumnSizing, read.ColumnSizing);
        Assert.Equal(layout.ColumnOrder, read.ColumnOrder);
        Assert.Equal("xs", read.Density);
        Assert.Null(new SettingsAdapter("Activities.ActivityTable").GetUserSetting());

        ts_evt.Security.User = Assert.Single(new ts_DataUser_C(_connection, "ben"));
        Assert.Null(new SettingsAdapter("Productions.RolesTable").GetUserSetting());
    }
}
