/*
 * Checks in the started server's service container that the Exchange calendar job and its shift
 * source can be built, and that the shift source returns a department's roster shifts for a day,
 * grouped by person.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;
using Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>The duty roster shifts as the started program hands them to the Exchange calendar job.</summary>
[Collection(ServerFactory.Collection)]
public class WorkShiftDataServerTests
{
    private readonly ServerFactory _factory;

    public WorkShiftDataServerTests(ServerFactory factory) => _factory = factory;

    [Fact]
    public void TheExchangeCalendarJobGetsTheDutyRosterShifts()
    {
        using var scope = _factory.Services.CreateScope();

        // The interface must resolve to the duty roster implementation.
        Assert.IsType<WorkShiftDataService>(scope.ServiceProvider.GetRequiredService<IWorkShiftDataService>());
        // As Hangfire makes the recurring job exchangejob-<id>.
        Assert.NotNull(ActivatorUtilities.CreateInstance<ExchangeCalendarSynchronisationJob>(scope.ServiceProvider));
    }

    [Fact]
    public async Task TheShiftsOfADepartmentComeWithTheirPerson()
    {
        var data = await _factory.EnsureDutyRosterDataAsync();
        using var scope = _factory.Services.CreateScope();
        // The department made by the factory may not be in the cache yet, so cached departments
        // are dropped and reloaded.
        ts_evt.DataCache.Remove<ts_DataDepartment_C>();
        var department = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataDepartment_C, ts_DataDepartment>(data.DepartmentId);
        var day = data.Day.ToDateTime(TimeOnly.MinValue);

        // A one-day period covers only the roster day.
        var shifts = scope.ServiceProvider.GetRequiredService<IWorkShiftDataService>()
            .GetWorkShiftData(new[] { department }, new Zeitraum(day, day), null, true);

        // The person's group must hold exactly one shift.
        var shift = Assert.Single(shifts.Single(n => n.Key.PersonId == data.PersonId).Value).Shift;
        // The shift keeps the roster times of 08:00 to 16:00.
        Assert.Equal(day.AddHours(8), shift.Start);
        Assert.Equal(day.AddHours(16), shift.End);
    }
}
