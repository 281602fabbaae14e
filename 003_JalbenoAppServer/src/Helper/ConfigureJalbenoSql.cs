using Npgsql;
using Serilog;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.AppServer.Helper;

/// <summary>The database connection of the program, read from the configuration section "ConnectionInfo".</summary>
public static class ConfigureJalbenoSql
{
    /// <summary>
    /// Reads the connection, makes it the legacy layer's connection (ts_evt.aktConnection) and tries it.
    /// The message is null when the database answers, otherwise it says why not.
    /// </summary>
    public static (ConnectionInfo, string?) ConfigureEvtConnection(IConfigurationBuilder configBuilder)
    {
        var connectionInfo = new ConnectionInfo();
        configBuilder.Build().GetSection("ConnectionInfo").Bind(connectionInfo);
        Log.Logger.Information("Database {Connection}", connectionInfo.ToString());

        ts_evt.aktConnection = new TsDBA(connectionInfo);
        return (connectionInfo, CheckConnection(connectionInfo.ConnectionString));
    }

    public static NpgsqlConnectionStringBuilder CreateConnectionStringBuilder(ConnectionInfo connectionInfo)
        => connectionInfo.CreateConnectionStringBuilder();

    private static string? CheckConnection(string connectionString)
    {
        try
        {
            using var connection = new NpgsqlConnection(connectionString);
            connection.Open();
            return null;
        }
        catch (Exception e)
        {
            return $"Keine Verbindung zur Datenbank: {e.Message}";
        }
    }
}
