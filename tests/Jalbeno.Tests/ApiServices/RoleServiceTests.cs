/*
 * Checks the grouped role list of a production: roles grouped by owner group, the Dispo module's
 * group listed first, roles within a group ordered by Pos, and only roles of the requested
 * production. The schema is private to the class and loses its foreign keys, so production ids 7
 * and 8 need no production rows.
 */
using Jalbeno.ApiServer.Roles;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataClasses;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>The role lists of a production (api/roles/basic-cast-list-grouped-by-owner), over a schema of their own.</summary>
public class RoleServiceTests : IAsyncLifetime
{
    const string Schema = "jalbeno_test_api_roles";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public async Task InitializeAsync()
    {
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        await ctx.EnsureJalbenoSchemaAsync();
        // Without the foreign keys the rows need none of the master data (productions, statuses) the lists do not read.
        await ExecuteAsync($"""
            DO $$ DECLARE r record; BEGIN
              FOR r IN SELECT c.conrelid::regclass AS t, c.conname FROM pg_constraint c JOIN pg_namespace n ON n.oid = c.connamespace
                       WHERE n.nspname = '{Schema}' AND c.contype = 'f' LOOP
                EXECUTE format('ALTER TABLE %s DROP CONSTRAINT %I', r.t, r.conname);
              END LOOP;
            END $$;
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
    public async Task TheSoloistGroupComesFirstAndTheRolesOfAGroupFollowTheirPosition()
    {
        await using (var ctx = new JalbenoContext(_options))
        {
            // Extrachor has module None, Solisten has Dispo; Solisten is expected first although
            // added second.
            var choir = new OwnerGroup { Name = "Extrachor", Modul = (short)ts_Module.None };
            var soloists = new OwnerGroup { Name = "Solisten", Modul = (short)ts_Module.Dispo };
            var type = new RoleType { Name = "Rolle" };
            ctx.AddRange(choir, soloists, type);
            await ctx.SaveChangesAsync();
            // Production 7 by default; Pos sets the order within a group.
            Role NewRole(string name, OwnerGroup group, int pos, int productionId = 7) =>
                new() { Name = name, Pos = pos, ProductionId = productionId, OwnerGroupId = group.OwnerGroupId, RoleTypeId = type.RoleTypeId };
            // Cavaradossi (Pos 1) then Tosca (Pos 2) in Solisten; Carmen belongs to production 8
            // and must not appear.
            ctx.AddRange(NewRole("Sopran", choir, 1), NewRole("Tosca", soloists, 2), NewRole("Cavaradossi", soloists, 1), NewRole("Carmen", soloists, 0, productionId: 8));
            await ctx.SaveChangesAsync();
        }

        await using var read = new JalbenoContext(_options);
        // Asks for production 7 with null and an empty collection as the last two arguments; the
        // second constructor dependency is null!.
        var groups = await new RoleService(read, null!).GetRoleBasicCastListGroupedByOwnerAsync(7, null, []);

        // Item1 is the group name, Item2 its roles.
        Assert.Equal(["Solisten", "Extrachor"], groups.Select(g => g.Item1));
        Assert.Equal(["Cavaradossi", "Tosca"], groups[0].Item2.Select(r => r.RoleName));
        // With no casts seeded, BasicCasts is expected to be null rather than an empty list.
        Assert.Null(groups[0].Item2[0].BasicCasts);
    }
}
