/*
 * Schedule settings for a job. AsCronExpression reads only Interval and IntervalUnit to build the
 * string Hangfire schedules with.
 */
using System;

namespace Jalbeno.Services.BackgroundJobs;

public class TriggerSettings
{
    public DateTime Start { get; set; }
    public bool StartIsInUtc { get; set; }
    public DateTime? End { get; set; }
    public bool EndIsInUtc { get; set; }
    public DayOfWeek[] DaysOfWeek { get; set; }
    public int Interval { get; set; }
    public TriggerIntervalUnit IntervalUnit { get; set; }

    /// <summary>
    /// Returns the trigger settings as a cron expression built from the interval and its unit.
    /// </summary>
    public string AsCronExpression()
    {
        // This switch is evaluated first, so an unsupported unit throws here before the others
        // run.
        var second = IntervalUnit switch
        {
            TriggerIntervalUnit.Minute => $"*/{Interval}",
            TriggerIntervalUnit.Hour => "0",
            TriggerIntervalUnit.Day => "0",
            TriggerIntervalUnit.Week => "0",
            _ => throw new Exception("not supported interval unit " + IntervalUnit)
        };

        var minute = IntervalUnit switch
        {
            TriggerIntervalUnit.Minute => "*",
            TriggerIntervalUnit.Hour => $"*/{Interval}",
            TriggerIntervalUnit.Day => "0",
            TriggerIntervalUnit.Week => "0",
            _ => throw new Exception("not supported interval unit " + IntervalUnit)
        };

        var hour = IntervalUnit switch
        {
            TriggerIntervalUnit.Minute => "*",
            TriggerIntervalUnit.Hour => "*",
            TriggerIntervalUnit.Day => $"*/{Interval}",
            TriggerIntervalUnit.Week => $"*/{Interval * 7}",
            _ => throw new Exception("not supported interval unit " + IntervalUnit)
        };


        return $"{second} {minute} {hour} * *";
    }
}
