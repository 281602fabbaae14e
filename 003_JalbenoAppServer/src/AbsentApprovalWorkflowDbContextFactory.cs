/*
 * Builds the two database contexts that Entity Framework Core design-time tooling asks for. Each
 * is bound to SQL Server, and migrations are kept in the Jalbeno.AppServer assembly. The first
 * targets a local database; the second targets a named server with a SQL login instead of
 * integrated security.
 */
using Absents.Db;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using System.Data.SqlClient;
using Jalbeno.Data;

namespace Jalbeno.AppServer;

public class AbsentApprovalWorkflowDbContextFactory : IDesignTimeDbContextFactory<AbsentApprovalWorkflowDb>, IDesignTimeDbContextFactory<DashboardDbContext>
{
	public AbsentApprovalWorkflowDb CreateDbContext(string[] args)
	{
		const string connectionString = "Data Source=(localdb)\\MSSQLLocalDB;" +
		                                "Initial Catalog=jalbeno-demo";
		DbContextOptionsBuilder<AbsentApprovalWorkflowDb> optionsBuilder = new();
		optionsBuilder.UseSqlServer(connectionString,
									b => b.MigrationsAssembly("Jalbeno.AppServer"));
		// Passes null for the second constructor parameter, so the context is created here without
		// that dependency.
		return new AbsentApprovalWorkflowDb(optionsBuilder.Options, null);
	}

	/// <summary>
	/// Implemented explicitly, so callers reach this overload only through the DashboardDbContext
	/// factory interface.
	/// </summary>
	DashboardDbContext IDesignTimeDbContextFactory<DashboardDbContext>.CreateDbContext(string[] args)
	{
		var optionsBuilder = new DbContextOptionsBuilder<DashboardDbContext>();
		SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder()
		{

			   DataSource                 = @"sqlserver.example\SQL2022",
			   InitialCatalog             = "sample-catalog",
			   UserID                     = "sample-user",
			   Password                   = "<password>",
			   IntegratedSecurity = false,
			   TrustServerCertificate     = false,
		};
		optionsBuilder.UseSqlServer(sb.ConnectionString,
									b => b.MigrationsAssembly("Jalbeno.AppServer"));
		return new DashboardDbContext(optionsBuilder.Options);
	}
}
