/*
 * Builds the contract type selection tree from three seeded contract types and checks its shape:
 * one node per category in use, labelled by name, with that category's contract types as children.
 * InitializeAsync recreates a private schema, drops its foreign keys and deletes the seeded
 * contract types, so the tree holds only the test's rows. DisposeAsync drops the schema after each
 * test.
 */
using Jalbeno.AppServer.Trees.SelectionTrees;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>The selection tree of contract type categories and their contract types, over a schema of its own.</summary>
public class ContractTypeTreeTests : IAsyncLifetime
{
    const string Schema = "jalbeno_test_api_contracttypetree";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public async Task InitializeAsync()
    {
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        await ctx.EnsureJalbenoSchemaAsync();
        // Without the foreign keys the contract types need none of the payroll master data the tree does not read.
        await ExecuteAsync($"""
            DO $$ DECLARE r record; BEGIN
              FOR r IN SELECT c.conrelid::regclass AS t, c.conname FROM pg_constraint c JOIN pg_namespace n ON n.oid = c.connamespace
                       WHERE n.nspname = '{Schema}' AND c.contype = 'f' LOOP
                EXECUTE format('ALTER TABLE %s DROP CONSTRAINT %I', r.t, r.conname);
              END LOOP;
            END $$;
            DELETE FROM {Schema}."ContractTypes"; -- the seed's base contract type: the tree shows only the test's own
            """);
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
    public async Task EachUsedCategoryIsANodeNamedAfterItWithItsContractTypesBelow()
    {
        // Captured so the single child of category 1 can be checked by id after a separate context
        // reads the tree.
        int guestId;
        await using (var ctx = new JalbenoContext(_options))
        {
            ContractType NewType(string name, short category) =>
                new() { Name = name, ContractTypesCategory = category, Note = "", CastWorkingHoursSettings = "", InfoCode = "", BudgetValueFormula = "" };
            var guest = NewType("Gastvertrag", 1);
            // Two types in category 0 and one in category 1, so exactly two category nodes are
            // expected.
            ctx.AddRange(NewType("Festvertrag", 0), guest, NewType("Aushilfe", 0));
            await ctx.SaveChangesAsync();
            guestId = guest.ContractTypeId;
        }

        await using var read = new JalbenoContext(_options);
        // Sorted by node value so the asserts do not depend on the controller's order;
        // "ContractTypeCategoryId-0" sorts before "-1".
        var tree = (await new ContractTypeCategoriesAndContractTypesTreeController(read).GetTree()).Tree.OrderBy(n => n.Value).ToList();

        Assert.Equal(["ContractTypeCategoryId-0", "ContractTypeCategoryId-1"], tree.Select(n => n.Value));
        // Category 0 is expected to be labelled Employee and category 1 FeeContract.
        Assert.Equal(["Employee", "FeeContract"], tree.Select(n => n.Label));
        // Children are sorted before comparing, as their order within a category is not asserted.
        Assert.Equal(["Aushilfe", "Festvertrag"], tree[0].Children.Select(c => c.Label).Order());
        // A child's value is "ContractTypeId-" followed by the database id.
        Assert.Equal("ContractTypeId-" + guestId, Assert.Single(tree[1].Children).Value);
    }
}
