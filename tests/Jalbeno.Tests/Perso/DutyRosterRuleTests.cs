/*
 * Checks the maximum daily working time rule. Day builds a duty day whose first shift spans two
 * hours of a date, with the matching minutes set by hand. Rule clones the rule and initializes the
 * clone with a configuration and no further context. The tests cover the 24-hour window reaching
 * into the next day and a zero maximum.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>The maximum daily working time rule, set up as PersoDutyRosterValidator sets up a policy's rule (clone, then initialize).</summary>
public class DutyRosterRuleTests
{
    static DutyDay Day(DateTime date, int startHour, int endHour)
    {
        var day = new DutyDay(new ts_DataDutyRoster { Date = date });
        var shift = day.GetWorkShift(ts_Schicht.ts_S1);
        shift.Period = new Zeitraum(date.AddHours(startHour), date.AddHours(endHour));
        // Set apart from the period, so 14 to 22 gives 480.
        shift.WorkingMinutes = (endHour - startHour) * 60;
        return day;
    }

    static IDutyRosterEntryValidationRule Rule(MaximumDailyWorkingTimeRuleConfiguration configuration)
    {
        var rule = new MaximumDailyWorkingTimeRule().CloneRule();
        rule.Initialize(null, configuration);
        return rule;
    }

    [Fact]
    public void The24HourWindowCountsTheNextDaysShiftThatStartsWithinIt()
    {
        var rule = Rule(new MaximumDailyWorkingTimeRuleConfiguration { MaximumDailyWorkingMinutes = 600, Check24HourMaxWorkingTime = true });
        // The window from 14:00 on the 4th runs to 14:00 on the 5th; an 06:00–14:00 shift falls
        // inside, making 960 minutes against a maximum of 600.
        var late = Day(new DateTime(2024, 3, 4), 14, 22);

        // 14:00-22:00 and 06:00-14:00 the next morning: 16 hours within 24.
        Assert.False(rule.ValidateEntry(null, late, null, Day(new DateTime(2024, 3, 5), 6, 14), out var warning));
        // A failed check hands out a warning; a passing one leaves it null.
        Assert.NotNull(warning);
        // Starting again at 14:00 the next day opens a new window.
        Assert.True(rule.ValidateEntry(null, late, null, Day(new DateTime(2024, 3, 5), 14, 22), out warning));
        Assert.Null(warning);
    }

    [Fact]
    public void AZeroMaximumSwitchesTheRuleOff()
    {
        var rule = Rule(new MaximumDailyWorkingTimeRuleConfiguration { MaximumDailyWorkingMinutes = 0, Check24HourMaxWorkingTime = true });

        // Sixteen hours in one day pass, since a maximum of 0 turns the check off.
        Assert.True(rule.ValidateEntry(null, Day(new DateTime(2024, 3, 4), 6, 22), null, null, out var warning));
        Assert.Null(warning);
    }
}
