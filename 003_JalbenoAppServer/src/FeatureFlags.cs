/*
 * Settings classes for feature switches; Hangfire is never null by default, and both of its flags
 * start false.
 */
using Serilog.Events;

namespace Jalbeno.AppServer;

public class HangfireFeatureFlag {
    public bool Enabled { get; set; }
    public bool UseSqlServer { get; set; }
}


public class FeatureFlags {
    public HangfireFeatureFlag Hangfire { get; set; } = new HangfireFeatureFlag();
}
