/*
 * Checks that DutyRosterService returns only the duty rosters of one person within a date period,
 * and only on contracts whose owner group the user holds a duty roster permission for. Seeding
 * creates a user, a shift type, one permission for owner group 10, three contracts and four
 * rosters, of which only the one on 2 March meets every rule. Permissions are then loaded from the
 * stored rows, so the test covers the path from stored rights to the filter. The schema is private
 * to the class and loses its foreign keys, so person and contract type ids need no rows.
 */
using Jalbeno.ApiServer.DutyRoster;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using ContractRow = Jalbeno.Data.Models.Contract;
using Permission = Jalbeno.Data.Models.Permission;
using Jalbeno.Data.Permissions;
using Jalbeno.Data.Services;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>The duty rosters the calendar shows (api/CalendarAppointments/my-duties), over a schema of their own.</summary>
public class DutyRosterServiceTests : IAsyncLifetime
{
    const string Schema = "jalbeno_test_api_dutyroster";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public async Task InitializeAsync()
    {
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        await ctx.EnsureJalbenoSchemaAsync();
        // Without the foreign keys the rows need none of the master data (persons, contract types, shift types) the rule does not read.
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
    public async Task OnlyRostersOfThePersonInThePeriodWhoseContractOwnerTheUserHasRosterRightsForAreRead()
    {
        int userId;
        await using (var ctx = new JalbenoContext(_options))
        {
            var user = new User { UserName = "dispo", UserType = UserType.User, TreePath = "", Note = "", PasswordHash = "", ResetPasswordToken = "" };
            var early = new ShiftType { Name = "Früh" };
            ctx.AddRange(user, early);
            await ctx.SaveChangesAsync();
            // The id exists only after SaveChanges, which is why the permission and contracts are
            // added in a second round.
            userId = user.UserId;
            // The user's only right: duty rosters of owner group 10, so contracts of group 20 fall
            // outside it.
            ctx.Add(new Permission { UserId = userId, OwnerGroupId = 10, PermissionArea = (int)ts_DataPermission.ts_PermissionArea.DutyRoster });
            // otherOwner differs from permitted only in owner group, otherPerson only in person.
            var permitted = new ContractRow { PersonId = 1, OwnerGroupId = 10, ContractTypeId = 1 };
            var otherOwner = new ContractRow { PersonId = 1, OwnerGroupId = 20, ContractTypeId = 1 };
            var otherPerson = new ContractRow { PersonId = 2, OwnerGroupId = 10, ContractTypeId = 1 };
            ctx.AddRange(permitted, otherOwner, otherPerson);
            await ctx.SaveChangesAsync();
            // Each roster has one shift, in slot 1, of the early shift type from 08:00.
            DutyRoster Roster(ContractRow c, int day) => new()
            {
                ContractId = c.ContractId, Date = new DateOnly(2026, 3, day), DutyRosterTypeId = 1, ShiftTypeId1 = early.ShiftTypeId, StartTime1 = new TimeOnly(8, 0),
                ShiftNote1 = "", ShiftNote2 = "", ShiftNote3 = "", Note = "", BreakCorridorSettings = "", WorkBreakSettings = "",
            };
            // Only permitted on 2 March qualifies: 20 March is outside the 1 to 10 March period,
            // and the two on 3 March fail on owner group and on person.
            ctx.AddRange(Roster(permitted, 2), Roster(permitted, 20), Roster(otherOwner, 3), Roster(otherPerson, 3));
            await ctx.SaveChangesAsync();
        }

        await using var read = new JalbenoContext(_options);
        // Read through a fresh context, so the rights come from the stored Permission rows.
        var permissions = UserPermissions.GetUserPermissions(read, NullLogger<UserPermissions>.Instance, userId);
        var rosters = await new DutyRosterService(read, permissions).GetDutyRostersForPeriodAndPerson(1, new DateOnlyPeriod(new DateOnly(2026, 3, 1), new DateOnly(2026, 3, 10)));

        var roster = Assert.Single(rosters);
        Assert.Equal(new DateOnly(2026, 3, 2), roster.Date);
        // Shifts are expected to carry their shift type, here the early shift named Früh.
        Assert.Equal("Früh", Assert.Single(roster.DutyShifts).ShiftType.Name);
    }
}
