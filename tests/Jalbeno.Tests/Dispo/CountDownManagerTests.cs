/*
 * Checks how CountDownManager builds countdown activities from templates and a parent rehearsal
 * taken from the shared DispoCastTestDatabase rows. Each test makes a manager whose IUserService
 * is a proxy answering true, takes the rehearsal from the fixture's Morning cast and inspects the
 * activities returned. The constructor points the static ts_evt.aktConnection at the fixture, so
 * the class sits in TsEvtCollection, whose classes xUnit does not run in parallel.
 */
using System.Reflection;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.Dispo.Productions;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>The countdown activities a template plans back from a rehearsal (2026-03-02 10-14, see DispoCastTestDatabase).</summary>
[Collection(nameof(TsEvtCollection))]
public class CountDownManagerTests : IClassFixture<DispoCastTestDatabase>
{
    readonly DispoCastTestDatabase _db;

    public CountDownManagerTests(DispoCastTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
    }

    /// <summary>Every activity counts as writable.</summary>
    public class WritableActivities : DispatchProxy
    {
        /// <summary>
        /// Returns a boxed true for whatever member is called, so each bool-returning IUserService
        /// query the manager makes succeeds.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args) => true;
    }

    static CountDownManager NewManager() => new(null, DispatchProxy.Create<IUserService, WritableActivities>());

    ts_DataActivity Rehearsal() => CastConflictTests.Read(_db.Morning).Activity;

    [Fact]
    public void ATemplateBeforeTheStartIsPlannedBackFromItAndLastsItsDuration()
    {
        var rehearsal = Rehearsal();
        // Offset 60 and duration 45 against the rehearsal's 10:00 start: the child starts 60
        // minutes earlier, at 9:00, and ends 45 minutes after that, at 9:45, on the rehearsal's
        // day with no time part.
        var template = new ts_DataCountDown { AuffTyp = rehearsal.ActivityType, BeginnOffsetMinutes = 60, DurationMinutes = 45 };

        var child = NewManager().CreateNewActivity(rehearsal, template);

        Assert.Equal(new DateTime(2026, 3, 2, 9, 0, 0), child.StartTime);
        Assert.Equal(new DateTime(2026, 3, 2, 9, 45, 0), child.EndTime);
        Assert.Equal(new DateTime(2026, 3, 2), child.Date);
        Assert.Equal(rehearsal.ActivityId, child.ParentActivityId);
        Assert.Equal(rehearsal.LocationId, child.LocationId);
    }

    [Fact]
    public void OnlyTheProductionsTemplatesForTheActivitysTypeAndStageAreCreated()
    {
        var rehearsal = Rehearsal();
        var type = new ts_DataCountDownType { Name = "Technik" };
        type.Save();
        // Each template is saved because CreateCountdownActivities receives only the activity and
        // the type, so it can find templates only in storage.
        ts_DataCountDown Template(int? forType, int? stage)
        {
            var template = new ts_DataCountDown { Stueck = rehearsal.Production, AuffTyp = rehearsal.ActivityType, CountDownTypes = type,
                ForActivityTypeId = forType, RulePerformanceStageId = stage };
            template.Save();
            return template;
        }
        // Only this template names the rehearsal's own activity type and no stage; the other two
        // differ by type id and by a stage id other than the rehearsal's location.
        var matching = Template(rehearsal.ActivityTypeId, null);
        Template(rehearsal.ActivityTypeId + 100, null);
        Template(null, rehearsal.LocationId + 100);

        var children = NewManager().CreateCountdownActivities(rehearsal, type, false, true);

        // Assert.Single fails on none or several children, so exactly one must exist and come from
        // the matching template.
        Assert.Equal(matching.CountDownId, Assert.Single(children).CreatedByCountDownId);
    }
}
