using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.DataClasses;

/// <summary>
/// A schema of its own for tests of the legacy loaders: the fixture makes its tables in InitializeAsync; disposing it
/// drops the schema and clears the legacy connection and cache.
/// </summary>
public abstract class LegacySchemaDatabase(string schema) : IAsyncLifetime
{
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    public TsDBA Connection { get; } = new($"{Server};Search Path={schema}");

    public abstract Task InitializeAsync();

    public Task DisposeAsync()
    {
        ts_evt.aktConnection = null;
        ts_evt.ClearCache();
        return ExecuteAsync($"DROP SCHEMA IF EXISTS {schema} CASCADE;");
    }

    protected async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}
