/*
 * Runs the generic read controllers against a real PostgreSQL database, in a schema that is
 * dropped and rebuilt before the tests and dropped again after them. Each test seeds rows with one
 * context and disposes it. It then opens a fresh context for the controller, so reads come from
 * the database rather than from entities the first context is tracking. The tests cover the absent
 * flag derived from a shift type's time account, lookup by id with its projected form, and the
 * contract list carrying each contract's person.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataTypes.Enums;
using Jalbeno.WCF.MasterDataService.Implementations;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>
/// The generic master-data read controllers (api/countries, api/shift-types, ...) over a schema of their own in the
/// test database.
/// </summary>
public class MasterDataReadControllerTests : IAsyncLifetime
{
    /// <summary>
    /// All tables of this class live in this schema, so its drop and create leave the schemas of
    /// other test classes alone.
    /// </summary>
    const string Schema = "jalbeno_test_api_masterdata";

    /// <summary>
    /// Setting JALBENO_TEST_DB points the tests at another server; without it, the local default is
    /// used.
    /// </summary>
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// Search Path puts the test schema first, so unqualified table names resolve there, with
    /// public behind it for anything the schema lacks.
    /// </summary>
    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public async Task InitializeAsync()
    {
        // Dropping with CASCADE first clears tables left by an earlier run that never reached
        // DisposeAsync.
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        // The tables are created through a context on _options, so they land in the fresh schema
        // named first on its search path.
        await ctx.EnsureJalbenoSchemaAsync();
    }

    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    /// <summary>
    /// Raw SQL runs over a connection of its own on the plain server string, so schema drops and
    /// creates do not depend on a context.
    /// </summary>
    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }

    [Fact]
    public async Task AShiftTypeIsAbsentUnlessItBooksOnAWorkingTimeAccount()
    {
        await using (var ctx = new JalbenoContext(_options))
        {
            var yearClose = new YearCloseType { Name = "Kalenderjahr" };
            // Only the working-time account differs from the vacation one. The assertions expect
            // the shift type booked on it to be present and the one on the vacation account to be
            // absent.
            var work = new TimeAccount { Name = "Arbeitszeit", Formel = eFormula.WorkingTime, YearCloseType = yearClose };
            var vacation = new TimeAccount { Name = "Urlaub", Formel = eFormula.KontoUrlaub, YearCloseType = yearClose };
            ctx.AddRange(new ShiftType { Name = "Früh", TimeAccount = work },
                new ShiftType { Name = "Urlaub", TimeAccount = vacation, IsWebQuickAccess = true });
            await ctx.SaveChangesAsync();
        }

        await using var read = new JalbenoContext(_options);
        // ToDictionary throws on duplicate keys, so the seeded shift types must keep distinct
        // names.
        var types = (await new ShiftTypesReadController(read).ProjectedList()).ToDictionary(t => t.Name);

        Assert.False(types["Früh"].IsAbsent);
        Assert.True(types["Urlaub"].IsAbsent);
        Assert.True(types["Urlaub"].IsWebQuickAccess);
    }

    [Fact]
    public async Task SingleAnswersTheRowOfTheIdAndNothingForAnUnknownId()
    {
        int id;
        await using (var ctx = new JalbenoContext(_options))
        {
            var country = new Country { Name = "Österreich", NameEn = "Austria", Code = "A", TwoLetterCode = "AT", Nationality = "AT" };
            ctx.Add(country);
            await ctx.SaveChangesAsync();
            // The id is read after the save, once the database has assigned it.
            id = country.CountryId;
        }

        await using var read = new JalbenoContext(_options);
        var controller = new CountryReadController(read);

        Assert.Equal("AT", (await controller.Single(new GetSingle { Id = id }))?.TwoLetterCode);
        // An id 1000 past the only stored row matches nothing, so Single answers null rather than
        // throwing.
        Assert.Null(await controller.Single(new GetSingle { Id = id + 1000 }));
        // The projected form must equal one built from the id, the name and the two-letter code.
        Assert.Equal(new SimpleCountry(id, "Österreich", "AT"), await controller.ProjectedSingle(id));
    }

    [Fact]
    public async Task TheExpandedContractListCarriesEachContractsPerson()
    {
        await using (var ctx = new JalbenoContext(_options))
        {
            var status = new ActivityStatus { Name = "a", PrintName = "a" };
            var castStatus = new CastStatus { Name = "a" };
            var salutation = new Salutation { Name = "Frau" };
            ctx.AddRange(status, castStatus, salutation);
            // Status, cast status and salutation are saved first so that their generated ids exist
            // for the owner group and person built next.
            await ctx.SaveChangesAsync();
            var group = new OwnerGroup { Name = "Haus", DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId };
            ctx.Add(group);
            await ctx.SaveChangesAsync();
            var person = new Person { FirstName = "Vera", LastName = "Vertrag", KeyName = "vertrag", MatchCode = "vertrag", CompanyName = "", SalutationId = salutation.SalutationId, OwnerGroupId = group.OwnerGroupId };
            // The contract type is built together with its rapport, personnel parameters and
            // holiday rule set, so the whole graph is saved in one step along with the new person.
            ctx.Add(new Jalbeno.Data.Models.Contract { Person = person, OwnerGroupId = group.OwnerGroupId,
                ContractType = new ContractType { Name = "Fest", Note = "", CastWorkingHoursSettings = "", InfoCode = "",
                    Rapport = new Rapport { Name = "Rapport" },
                    PersoParameter = new PersoParameter { HolidayCompensationRuleSet = new HolidayCompensationRuleSet { Name = "Regel", Description = "" } } } });
            await ctx.SaveChangesAsync();
        }

        await using var read = new JalbenoContext(_options);
        // Assert.Single fails unless the list holds exactly the one seeded contract.
        var contract = Assert.Single(await new ContractsReadController(read, null!).List());

        Assert.Equal("vertrag", contract.Person?.KeyName);
    }
}
