namespace Jalbeno.AppServer.Db;

/// <summary>The "--restore-database [file]" command.</summary>
public static class InitialiseDatabase
{
    /// <summary>
    /// The command restores a SQL Server backup (.bak); the database here is PostgreSQL, which cannot
    /// read one. It says so and ends; the schema is made at start (MigrateDbService).
    /// </summary>
    public static void RestoreBak(string? backupFile = null)
    {
        Console.Error.WriteLine(
            $"--restore-database: {(backupFile is null ? "the backup" : $"'{backupFile}'")} is a SQL Server backup, " +
            "which PostgreSQL cannot read; nothing was restored. The server creates the missing tables when it starts.");
    }
}
