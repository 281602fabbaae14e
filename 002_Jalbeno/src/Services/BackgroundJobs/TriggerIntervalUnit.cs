namespace Jalbeno.Services.BackgroundJobs;

/// <summary>The unit of a background job's repeat interval (TriggerSettings.Interval).</summary>
public enum TriggerIntervalUnit
{
    Minute,
    Hour,
    Day,
    Week,
}
