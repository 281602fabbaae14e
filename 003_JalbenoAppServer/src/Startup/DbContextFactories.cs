using Absents.Db;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Jalbeno.Data;

namespace Jalbeno.AppServer.Startup;

// Necessary to ensure the correct migrations assembly is used in the migration process.
// https://learn.microsoft.com/en-us/ef/core/cli/dbcontext-creation?tabs=dotnet-core-cli
public class DbContextFactories : IDesignTimeDbContextFactory<AbsentApprovalWorkflowDb>,
                                  IDesignTimeDbContextFactory<JalbenoContext>
{
    // Hardcoded connection string for development. Not used in production.
    private const string connectionString = "Data Source=(localdb)\\MSSQLLocalDB;Initial Catalog=JalbenoIntegrationTest";

    // Must be hardcoded to Jalbeno.AppServer since that is were migrations are located.
    private const string migrationsAssembly = "Jalbeno.AppServer";

    // The global compatibility level across all JalbeNo databases. Must never be lowered,
    // only ever be increased. Which means that this value should never be modified.
    private const int compatabilityLevel = 120;

    /// <summary>
    /// Used only by the EF tooling at design time, with the local connection string and fixed
    /// migrations assembly.
    /// </summary>
    AbsentApprovalWorkflowDb IDesignTimeDbContextFactory<AbsentApprovalWorkflowDb>.CreateDbContext(string[] args)
    {
        var builder = new DbContextOptionsBuilder<AbsentApprovalWorkflowDb>();
        // Both contexts share one migrations assembly and compatibility level, so keep the two
        // factories in step.
        builder.UseSqlServer(connectionString, o => o
            .MigrationsAssembly(migrationsAssembly)
            .UseCompatibilityLevel(compatabilityLevel));

        // The second constructor argument is passed as null when the tooling creates this context.
        return new AbsentApprovalWorkflowDb(builder.Options, null);
    }

    JalbenoContext IDesignTimeDbContextFactory<JalbenoContext>.CreateDbContext(string[] args)
    {
        var builder = new DbContextOptionsBuilder<JalbenoContext>();
        builder.UseSqlServer(connectionString, o => o
            .MigrationsAssembly(migrationsAssembly)
            .UseCompatibilityLevel(compatabilityLevel));

        return new JalbenoContext(builder.Options);
    }
}
