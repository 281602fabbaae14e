/*
 * Runs the basic-cast collection against a PostgreSQL schema of its own and checks how
 * BasicCastFilter narrows the rows by validity period, understudy position range and publication.
 * LegacyTestDatabase is an xUnit class fixture: it builds the schema with five rows before the
 * tests and drops it afterwards. The server comes from JALBENO_TEST_DB, with a local default.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.Legacy;

/// <summary>A schema of its own with the BasicCasts table as the EF model names it.</summary>
public sealed class LegacyTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// Every statement names this schema, so a run drops and rebuilds only its own tables.
    /// </summary>
    public const string Schema = "jalbeno_test_legacy";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The search path lets the code under test find the tables without a schema prefix.
    /// </summary>
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    public async Task InitializeAsync()
    {
        // The connection's search path may name a schema that does not exist yet, so the script
        // sets it again right after creating it.
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        // Row 1 is open at both ends, row 2 covers the first half of 2024, row 3 runs from July
        // 2024 on, row 4 ends with August 2024 at understudy position 5, and row 5 is open but
        // secret.
        await using var command = new NpgsqlCommand($"""
            DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
            CREATE TABLE "BasicCasts" ("BasicCastId" int PRIMARY KEY, "RoleId" int NOT NULL, "PersonId" int NOT NULL,
                "UnderstudyPosition" smallint NOT NULL, "GroupPosition" smallint NOT NULL DEFAULT 0,
                "IsSecret" boolean NOT NULL DEFAULT false, "Note" text NULL, "StartDate" date NULL, "EndDate" date NULL,
                "LM" timestamp NOT NULL DEFAULT now(), "UM" int NULL, "LC" timestamp NOT NULL DEFAULT now(), "UC" int NULL);
            INSERT INTO "BasicCasts" ("BasicCastId", "RoleId", "PersonId", "UnderstudyPosition", "IsSecret", "StartDate", "EndDate") VALUES
                (1, 10, 100, 1, false, NULL, NULL),
                (2, 10, 101, 2, false, '2024-01-01', '2024-06-30'),
                (3, 10, 102, 1, false, '2024-07-01', NULL),
                (4, 10, 103, 5, false, NULL, '2024-08-31'),
                (5, 10, 104, 1, true, NULL, NULL);
            """, connection);
        await command.ExecuteNonQueryAsync();
    }

    public async Task DisposeAsync()
    {
        // Connects without the search path, as the schema is about to go.
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand($"DROP SCHEMA IF EXISTS {Schema} CASCADE;", connection);
        await command.ExecuteNonQueryAsync();
    }
}

public class BasicCastFilterDatabaseTests(LegacyTestDatabase db) : IClassFixture<LegacyTestDatabase>
{
    /// <summary>
    /// Ids are sorted so the asserts do not depend on row order.
    /// </summary>
    private int[] Load(BasicCastFilter filter) => new ts_DataBasicCast_C(db.Connection, filter).Select(b => b.BasicCastId).Order().ToArray();

    /// <summary>
    /// 30.6.–1.7.2024 touches row 2's last day and row 3's first, so all five count; September to
    /// December 2024 drops row 2 and row 4, which ended earlier; 2023 drops rows 2 and 3, which
    /// start later.
    /// </summary>
    [Theory]
    // A basic cast counts for a period its own period overlaps; an empty start or end leaves it open, a day of overlap is enough.
    [InlineData("2024-06-30", "2024-07-01", new[] { 1, 2, 3, 4, 5 })]
    [InlineData("2024-09-01", "2024-12-31", new[] { 1, 3, 5 })]
    [InlineData("2023-01-01", "2023-12-31", new[] { 1, 4, 5 })]
    public void PeriodSelectsTheBasicCastsValidInIt(string start, string end, int[] expected) =>
        Assert.Equal(expected, Load(new BasicCastFilter { Period = new Zeitraum(DateTime.Parse(start), DateTime.Parse(end)) }));

    [Fact]
    // Understudy bounds are inclusive; published leaves secret basic casts out.
    public void UnderstudyRangeAndPublishedNarrowTheSelection()
    {
        // Positions 1 to 4 leave out row 4 at position 5; from 2 up takes rows 2 and 4; up to 1
        // with OnlyPublished drops the secret row 5.
        Assert.Equal(new[] { 1, 2, 3, 5 }, Load(new BasicCastFilter { FromUnderstudyPosition = 1, UpToUnderstudyPosition = 4 }));
        Assert.Equal(new[] { 2, 4 }, Load(new BasicCastFilter { FromUnderstudyPosition = 2 }));
        Assert.Equal(new[] { 1, 3 }, Load(new BasicCastFilter { UpToUnderstudyPosition = 1, OnlyPublished = true }));
    }
}
