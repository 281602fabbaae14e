/*
 * Checks which stored schedule exports PlanExportService offers: only those whose export class
 * text matches a class registered with the ExportManager, returned by name in alphabetical order.
 * XmlExport is a minimal registered class with just a name and version; the schema is private and
 * recreated for each test, keeping its foreign keys.
 */
using Jalbeno.ApiServer.ScheduleExport;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Export;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>The schedule exports offered for download (api/ScheduleExport), over a schema of their own.</summary>
public class PlanExportServiceTests : IAsyncLifetime
{
    const string Schema = "jalbeno_test_api_planexport";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    /// <summary>
    /// Only Name and Version matter here: stored exports naming "Jalbeno XML v12.0" are expected to
    /// match it. DoExport throws because nothing is exported.
    /// </summary>
    class XmlExport : ActivityExportBase
    {
        public override IExportFileFormat[] SupportedExportFormats => [];
        public override string Name => "Jalbeno XML";
        public override string Version => "12.0";
        public override string Revision => "0";
        public override ExportResult DoExport(IPlanExport settings) => throw new NotSupportedException();
    }

    public async Task InitializeAsync()
    {
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        await ctx.EnsureJalbenoSchemaAsync();
    }

    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }

    [Fact]
    public async Task OnlyExportsOfARegisteredExportClassAndVersionAreOfferedByName()
    {
        await using (var ctx = new JalbenoContext(_options))
        {
            PlanExport NewExport(string name, string exportClass) => new() { PlanExportBez = name, ExportClass = exportClass, ValueSeparator = ";" };
            // "Alt" names version 11.0, which no registered class has, so it must be left out.
            ctx.AddRange(NewExport("Website", "Jalbeno XML v12.0"), NewExport("Alt", "Jalbeno XML v11.0"), NewExport("Presse", "Jalbeno XML v12.0"));
            await ctx.SaveChangesAsync();
        }

        await using var read = new JalbenoContext(_options);
        var exports = await new PlanExportService(read, new ExportManager([new XmlExport()])).GetSimpleScheduleExportsAsync();

        // Presse comes before Website although inserted after it, so the result is sorted by name,
        // not by insertion.
        Assert.Equal(["Presse", "Website"], exports.Select(e => e.Name));
    }
}
