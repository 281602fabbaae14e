/*
 * Builds the AbsentApprovalWorkflowDb context for EF Core design-time tools against a fixed
 * LocalDB catalog, without the app's configuration or services.
 */
using Absents.Db;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace Jalbeno.AppServer.Startup;

public class AbsenceDbContextFactory : IDesignTimeDbContextFactory<AbsentApprovalWorkflowDb>
{
    public AbsentApprovalWorkflowDb CreateDbContext(string[] args)
    {
        const string absenceDb = "jalbeno-demo";
        var cs = $"Data Source=(localdb)\\MSSQLLocalDB;Initial Catalog={absenceDb}";

        var optionsBuilder = new DbContextOptionsBuilder<AbsentApprovalWorkflowDb>();
        optionsBuilder.UseSqlServer(cs, b =>
        {
            // Migrations are looked up and generated in the Jalbeno.AppServer assembly rather than
            // the context's own assembly.
            b.MigrationsAssembly("Jalbeno.AppServer");
        });

        return new AbsentApprovalWorkflowDb(optionsBuilder.Options, null);
    }
}
