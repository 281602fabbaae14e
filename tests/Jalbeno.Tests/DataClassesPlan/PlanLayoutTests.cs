/*
 * Builds a schema holding seven plan layouts of different kinds; only the master plan (id 1)
 * carries stored settings. The tests check three loaders of ts_DataPlanLayout_C (by a list of
 * kinds, by a kind and name, and by id) and the class each row is read into. They also check that
 * a master plan's three settings properties share one object. These tests pass the connection
 * explicitly and are not in TsEvtCollection.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Npgsql;
using Xunit;
using Kind = Jalbeno.DataClasses.Plan.ts_DataPlanLayout.PlanLayoutType;

namespace Jalbeno.Tests.DataClassesPlan;

/// <summary>A schema of its own with plan layouts of several kinds; the master plan carries stored settings.</summary>
public sealed class PlanLayoutTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// Public so other code can name the schema.
    /// </summary>
    public const string Schema = "jalbeno_test_planlayouts";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The search path lets the layout classes read "PlanLayouts" from this schema.
    /// </summary>
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    public async Task InitializeAsync()
    {
        await using var connection = new NpgsqlConnection($"{Server};Search Path={Schema}");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand($"""
            DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
            CREATE TABLE "PlanLayouts" ("PlanLayoutId" int PRIMARY KEY, "Name" text NULL, "PlanArtId" int NOT NULL,
                "OwnerGroupId" int NOT NULL DEFAULT 1, "TemplateId" int NOT NULL DEFAULT 0, "PlanSettings" text NULL,
                "LM" timestamp NOT NULL DEFAULT now(), "UM" int NULL, "LC" timestamp NOT NULL DEFAULT now(), "UC" int NULL);
            INSERT INTO "PlanLayouts" ("PlanLayoutId", "Name", "PlanArtId", "PlanSettings") VALUES
                (1, 'Master', {(int)Kind.MaterPlan}, @settings), (2, 'Calendar', {(int)Kind.ActivityCalender}, NULL),
                (3, 'Cast', {(int)Kind.Cast}, NULL), (4, 'Day', {(int)Kind.DayProgram}, NULL),
                (5, 'Fees', {(int)Kind.PersonReport}, NULL), (6, 'X', {(int)Kind.ActivityList}, NULL),
                (7, 'Y', {(int)Kind.ActivityList}, NULL);
            """, connection);
        // The serialized settings fill @settings for layout 1 only; the others store NULL.
        command.Parameters.AddWithValue("settings", Serialization.Serialize(new MasterPlanSettings { WithProductionFilter = true, ShowVariantFilter = true }));
        await command.ExecuteNonQueryAsync();
    }

    public async Task DisposeAsync()
    {
        // The connection has no search path because the schema is being dropped.
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand($"DROP SCHEMA IF EXISTS {Schema} CASCADE;", connection);
        await command.ExecuteNonQueryAsync();
    }
}

public class PlanLayoutTests : IClassFixture<PlanLayoutTestDatabase>
{
    readonly PlanLayoutTestDatabase _db;

    public PlanLayoutTests(PlanLayoutTestDatabase db) => _db = db;

    [Fact]
    public void LoaderReadsOnlyTheAskedKindsOrTheNamedLayoutOfAKind()
    {
        // Only layouts 3 (Cast) and 4 (DayProgram) match the two kinds.
        var schedules = new ts_DataPlanLayout_C(_db.Connection, new List<Kind> { Kind.Cast, Kind.DayProgram });
        Assert.Equal(new[] { 3, 4 }, schedules.Select(n => n.PlanLayoutId));
        // The schedules are activity lists, so they serve as activity-based plans.
        Assert.All(schedules, n => Assert.IsType<ts_DataActivityPlan>(n));

        // Layouts 6 and 7 are both activity lists, and the name "X" picks 6.
        Assert.Equal(new[] { 6 }, new ts_DataPlanLayout_C(_db.Connection, Kind.ActivityList, "X").Select(n => n.PlanLayoutId));
    }

    /// <summary>
    /// Each id maps to the class its kind's row is read into.
    /// </summary>
    [Theory]
    [InlineData(1, typeof(ts_DataMasterPlan))]
    [InlineData(2, typeof(ts_DataActivityCalendar))]
    [InlineData(5, typeof(ts_DataPersonReport))]
    public void EachLayoutIsReadIntoTheClassOfItsKind(int id, Type expected)
        => Assert.IsType(expected, Assert.Single(new ts_DataPlanLayout_C(_db.Connection, id)));

    [Fact]
    public void MasterPlanReadsItsStoredSettingsIntoOneObjectBehindAllItsSettingsProperties()
    {
        // Layout 1 is the master plan, so the cast holds.
        var plan = (ts_DataMasterPlan)Assert.Single(new ts_DataPlanLayout_C(_db.Connection, 1));

        Assert.True(plan.MasterPlanSettings.WithProductionFilter);
        Assert.True(plan.MasterPlanSettings.ShowVariantFilter);
        // Assert.Same shows the properties return one instance, not copies.
        Assert.Same(plan.PlanSettings, plan.MasterPlanSettings);
        Assert.Same(plan.PlanSettings, plan.DayBasedActivityPlanSettings);

        // A template's settings replace the stored ones for all three, so changes made through one show in the others.
        var settings = new MasterPlanSettings();
        plan.PlanSettings = settings;
        plan.PlanSettings.HighlightChanges = true;
        // The flag was set through PlanSettings yet reads true through MasterPlanSettings, because
        // both name the replaced object.
        Assert.True(plan.MasterPlanSettings.HighlightChanges);
    }
}
