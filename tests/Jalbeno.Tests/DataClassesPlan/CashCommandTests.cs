/*
 * Builds a schema of payment orders and their positions, then tests three things. The
 * billing-period filter picks orders by period or cash date. LoadPositions fills the positions of
 * a list of orders in one call. CreateCompactPositions merges in-memory positions into summed
 * lines. The seed has orders 1-6 (6 belongs to another person) and positions 11-13. The Position
 * class is an in-memory ICashCommandPosition in which only sort, value, quantity, description and
 * dates carry data.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;
using Jalbeno.Tests.DataClasses;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.DataClassesPlan;

/// <summary>A schema of its own with the payment order tables (named as the EF model names them).</summary>
public sealed class CashCommandTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// Public so other code can name the schema.
    /// </summary>
    public const string Schema = "jalbeno_test_cashcommands";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    /// <summary>
    /// Order 1 covers January, 2 February, 3 and 4 have no period (cash dates Jan 15 and Mar 1), 5
    /// has an open-ended period starting Dec 15, 2025, and 6 is person 8's January.
    /// </summary>
    public Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "CashCommands" ("CashCommandId" int PRIMARY KEY, "PersonId" int NOT NULL, "CashDate" date NOT NULL,
            "BillingPeriodStart" date NULL, "BillingPeriodEnd" date NULL, "IsCleared" boolean NOT NULL DEFAULT false,
            "AgencyFee" real NOT NULL DEFAULT 0, "AgencyFeeGuestPart" real NOT NULL DEFAULT 0,
            "LM" timestamp NOT NULL DEFAULT now(), "UM" int NULL, "LC" timestamp NOT NULL DEFAULT now(), "UC" int NULL);
        CREATE TABLE "CashCommandPos" ("CashCommandPosId" int PRIMARY KEY, "CashCommandId" int NOT NULL, "Sort" int NOT NULL,
            "CashValue" numeric NOT NULL, "Quantity" double precision NULL, "CostCenterId" int NOT NULL DEFAULT 1,
            "WageTypeId" int NOT NULL DEFAULT 1, "PaymentType" int NOT NULL DEFAULT 0, "IsCleared" boolean NOT NULL DEFAULT false,
            "LM" timestamp NOT NULL DEFAULT now(), "UM" int NULL, "LC" timestamp NOT NULL DEFAULT now(), "UC" int NULL);
        INSERT INTO "CashCommands" ("CashCommandId", "PersonId", "CashDate", "BillingPeriodStart", "BillingPeriodEnd") VALUES
            (1, 7, '2026-02-05', '2026-01-01', '2026-01-31'),
            (2, 7, '2026-03-05', '2026-02-01', '2026-02-28'),
            (3, 7, '2026-01-15', NULL, NULL),
            (4, 7, '2026-03-01', NULL, NULL),
            (5, 7, '2026-04-01', '2025-12-15', NULL),
            (6, 8, '2026-01-15', '2026-01-01', '2026-01-31');
        INSERT INTO "CashCommandPos" ("CashCommandPosId", "CashCommandId", "Sort", "CashValue", "Quantity") VALUES
            (11, 1, 10, 100.5, 2), (12, 1, 5, 20, NULL), (13, 3, 0, 7, 3);
        """);

    /// <summary>
    /// Dropping the schema removes every seeded table with it.
    /// </summary>
    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    /// <summary>
    /// Each call opens a new connection with the schema on its search path.
    /// </summary>
    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}

[Collection(nameof(TsEvtCollection))]
public class CashCommandTests : IClassFixture<CashCommandTestDatabase>
{
    readonly CashCommandTestDatabase _db;

    /// <summary>
    /// The tests hand the connection to the data classes directly, so this constructor sets no
    /// global connection.
    /// </summary>
    public CashCommandTests(CashCommandTestDatabase db) => _db = db;

    [Fact]
    public void BillingPeriodFilterSelectsOrdersWhosePeriodOrCashDateTouchesIt()
    {
        // Order 2's February period and order 4's Mar 1 cash date lie outside Jan 10-20, so both
        // are left out; the test expects ascending ids.
        var filter = new CashCommandFilter { BillingPeriod = new Zeitraum(new DateTime(2026, 1, 10), new DateTime(2026, 1, 20)) };

        // 1: January; 3: no period, cash date in it; 5: open period from December; 6: another person's January.
        Assert.Equal(new[] { 1, 3, 5, 6 }, new ts_DataCashCommand_C(_db.Connection, filter).Select(n => n.CashCommandId));
    }

    [Fact]
    public void LoadPositionsHandsEachOrderItsPositionsInSortOrder()
    {
        // Jan 1 to Mar 31 takes in every order, and the Where keeps orders 1 to 3.
        var all = new CashCommandFilter { BillingPeriod = new Zeitraum(new DateTime(2026, 1, 1), new DateTime(2026, 3, 31)) };
        var commands = new ts_DataCashCommand_C(_db.Connection, all).Where(n => n.CashCommandId <= 3).ToList();

        // Positions 11 and 12 belong to order 1 and 13 to order 3, so three come back in total.
        var positions = ts_DataCashCommand_C.LoadPositions(commands);

        Assert.Equal(3, positions.Count);
        // Sort 5 comes before Sort 10, so position 12 precedes 11.
        Assert.Equal(new[] { 12, 11 }, commands.Single(n => n.CashCommandId == 1).Positions.Cast<ts_DataCashCommandPos>().Select(n => n.CashCommandPosId));
        // Order 2 has no positions, so HasPositions is false.
        Assert.False(commands.Single(n => n.CashCommandId == 2).HasPositions);
        // 100.5 x 2 + 20 x 1 (no quantity counts once)
        Assert.Equal(221.0, commands.Single(n => n.CashCommandId == 1).GetCashValueSum());
    }

    /// <summary>
    /// An in-memory position: Quantity defaults to 1, TotalCashValue is value times quantity, and
    /// the references are null.
    /// </summary>
    sealed class Position : ICashCommandPosition
    {
        public int Sort { get; init; }
        public double Quantity { get; init; } = 1;
        public double SumOfQuantity => Quantity;
        public double CashValue { get; init; }
        public double TotalCashValue => CashValue * Quantity;
        public double TotalCashValueWithTax => TotalCashValue;
        public bool IsCleared { get; set; }
        public string Description { get; init; } = "";
        public string Remarks { get; init; } = "";
        public DateTime? ServiceDate { get; init; }
        /// <summary>
        /// StartDate is fixed to the base period start, so the test can tell whether compacting set
        /// a different start.
        /// </summary>
        public DateTime StartDate => ts_DateTime.BaseDatePeriod.Start;
        public PaymentType PaymentType { get; init; }
        public ts_DataTaxes Tax => null!;
        public ts_DataCurrency ForeignCurrency => null!;
        public ts_DataWageType WageType => null!;
        public ts_DataCostUnit CostUnit => null!;
        public ts_DataCostCenter CostCenter => null!;
        public ts_DataBudgetItem BudgetItem => null!;
        public ts_DataCashCommand CashCommand => null!;
        public IList<ts_DataCashCommandPos_Cast> Casts { get; } = new List<ts_DataCashCommandPos_Cast>();
        public string DutyMark => "";
        public double DutyValue => 0;
        public bool Save(out string message) { message = ""; return true; }
    }

    [Theory]
    [InlineData(false, 3)]
    [InlineData(true, 2)]
    public void CompactPositionsMergeLinesPaidAlikeAndSpanTheirDates(bool ignoreDateAndDescription, int expectedLines)
    {
        // Traced: with false, Sort 1 and 2 (50, Jan 3, Probe) merge into quantity 3, while Sort 3
        // and the 80 line stay apart, giving 3 lines. With true, all three 50 lines merge into
        // quantity 4 and the 80 line stays, giving 2.
        var positions = new ICashCommandPosition[]
        {
            new Position { Sort = 1, CashValue = 50, Quantity = 2, ServiceDate = new DateTime(2026, 1, 3), Description = "Probe" },
            new Position { Sort = 2, CashValue = 50, Quantity = 1, ServiceDate = new DateTime(2026, 1, 3), Description = "Probe" },
            new Position { Sort = 3, CashValue = 50, Quantity = 1, ServiceDate = new DateTime(2026, 1, 9), Description = "Vorstellung" },
            new Position { Sort = 4, CashValue = 80, Quantity = 1, ServiceDate = new DateTime(2026, 1, 9), Description = "Vorstellung" },
        };

        var lines = positions.CreateCompactPositions(ignoreDateAndDescription).ToList();

        Assert.Equal(expectedLines, lines.Count);
        // Merging keeps the total: 50 x 2 + 50 + 50 + 80 = 280 either way.
        Assert.Equal(positions.Sum(n => n.TotalCashValue), lines.Sum(n => n.TotalCashValue));
        var first = lines[0];
        Assert.Equal(ignoreDateAndDescription ? 4 : 3, first.Quantity);
        Assert.Equal(ignoreDateAndDescription ? new DateTime(2026, 1, 9) : new DateTime(2026, 1, 3), first.ServiceDate);
        // A merged line that ignores dates spans Jan 3 to Jan 9. Otherwise its StartDate stays the
        // base value.
        Assert.Equal(ignoreDateAndDescription ? new DateTime(2026, 1, 3) : ts_DateTime.BaseDatePeriod.Start, first.StartDate);
    }
}
