/*
 * At host start, brings the database up to what the program's EF Core models need, in one scope.
 * JalbenoContext goes through its own schema method. The absence-workflow and dashboard contexts
 * each go through CreateMissingTables, which reads the existing tables and diffs an empty model
 * against the context's model. It keeps only the operations for missing tables and runs the
 * generated SQL one statement at a time. Every step logs its failure and lets startup go on.
 */
using Absents.Db;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage;
using Jalbeno.Data;
using Jalbeno.Data.Services;

namespace Jalbeno.AppServer.Db;

/// <summary>
/// At start, creates in the database what the program's models map and the database lacks: JalbenoContext's
/// schema (009's EnsureJalbenoSchemaAsync), then the missing tables (with keys, indexes and foreign keys) of
/// the absence workflow and the dashboard. Existing tables are left as they are.
/// </summary>
public class MigrateDbService : IHostedService
{
    private readonly IServiceProvider _services;
    private readonly ILogger<MigrateDbService> _logger;

    public MigrateDbService(IServiceProvider services, ILogger<MigrateDbService> logger)
    {
        _services = services;
        _logger = logger;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        // The contexts are scoped services, so they come from this scope and are disposed when
        // StartAsync ends.
        using var scope = _services.CreateScope();
        try
        {
            var created = await scope.ServiceProvider.GetRequiredService<JalbenoContext>().EnsureJalbenoSchemaAsync(cancellationToken);
            _logger.LogInformation("JalbenoContext: schema {State}", created ? "created" : "present");
        }
        catch (Exception e)
        {
            _logger.LogError(e, "JalbenoContext: creating the schema failed");
        }

        // The other contexts map tables of their own (and some of JalbenoContext's, which stay as they are).
        foreach (var contextType in new[] { typeof(AbsentApprovalWorkflowDb), typeof(DashboardDbContext) })
        {
            var context = (DbContext)scope.ServiceProvider.GetRequiredService(contextType);
            try
            {
                var created = await CreateMissingTables(context, cancellationToken);
                _logger.LogInformation("{Context}: {Count} missing tables created", contextType.Name, created);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "{Context}: creating the missing tables failed", contextType.Name);
            }
        }
    }

    public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;

    private async Task<int> CreateMissingTables(DbContext context, CancellationToken cancellationToken)
    {
        var database = context.Database;
        if (!await database.CanConnectAsync(cancellationToken))
            throw new InvalidOperationException("The database does not answer.");

        // Keys take the form "schema.table", for example "public.Tiles", to match Key below;
        // tables of every schema the connection sees count as existing.
        var existing = new HashSet<string>(await database
            .SqlQueryRaw<string>("SELECT table_schema || '.' || table_name AS \"Value\" FROM information_schema.tables")
            .ToListAsync(cancellationToken));
        var model = context.GetService<IDesignTimeModel>().Model;
        // A table mapped without a schema falls under the model's default schema, else "public".
        var defaultSchema = model.GetDefaultSchema() ?? "public";
        string Key(string? schema, string table) => (schema ?? defaultSchema) + "." + table;

        // The operations of a migration from nothing to the model, kept for the tables that are missing.
        var created = new HashSet<string>();
        // The created set is filled while the sequence is enumerated, so an operation on a table
        // passes only if that table's create came earlier. If "public.Tiles" exists, its create,
        // indexes and foreign keys are all dropped. Operations on no table, such as sequences,
        // always pass.
        var operations = context.GetService<IMigrationsModelDiffer>()
            .GetDifferences(null, model.GetRelationalModel())
            .Where(operation => operation switch
            {
                CreateTableOperation table => !existing.Contains(Key(table.Schema, table.Name)) && created.Add(Key(table.Schema, table.Name)),
                ITableMigrationOperation onTable => created.Contains(Key(onTable.Schema, onTable.Table)),
                _ => true
            })
            .ToList();

        var executor = context.GetService<IMigrationCommandExecutor>();
        var connection = context.GetService<IRelationalConnection>();
        foreach (var command in context.GetService<IMigrationsSqlGenerator>().Generate(operations, model))
        {
            try
            {
                // Each command runs alone, so a failing statement only logs a warning and the
                // later ones still run.
                await executor.ExecuteNonQueryAsync(new[] { command }, connection, cancellationToken);
            }
            catch (Exception e)
            {
                _logger.LogWarning("Schema statement failed: {Message}\n{Sql}", e.Message, command.CommandText);
            }
        }
        // Counts the tables whose creation was attempted, including any whose statement failed.
        return created.Count;
    }
}
