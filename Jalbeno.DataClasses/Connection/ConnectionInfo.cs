using Npgsql;

namespace Jalbeno.DataClasses.Connection
{
    /// <summary>
    /// Where the legacy layer's database lives (configuration section "ConnectionInfo"). With integrated security
    /// (Kerberos/GSS on PostgreSQL) no user name and password are sent. The password is never part of ToString.
    /// </summary>
    public class ConnectionInfo
    {
        public string ServerName { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 5432;
        public string DatabaseName { get; set; }
        public bool UseIntegratedSecurity { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ApplicationName { get; set; } = "Jalbeno";

        public NpgsqlConnectionStringBuilder CreateConnectionStringBuilder()
        {
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = ServerName,
                Port = Port,
                Database = DatabaseName,
                ApplicationName = ApplicationName,
            };
            if (!UseIntegratedSecurity)
            {
                builder.Username = UserName;
                builder.Password = Password;
            }
            return builder;
        }

        public string ConnectionString => CreateConnectionStringBuilder().ConnectionString;

        public override string ToString() => $"{ServerName}:{Port}/{DatabaseName} ({(UseIntegratedSecurity ? "integrated" : UserName)})";
    }
}
