/*
 * Holds the log cleanup job's only setting, an optional retention time in days.
 */
namespace Jalbeno.Services.BackgroundJobs;

public class LogCleanupJobSettings
{
	public int? RetentionTimeInDays { get; set; }
}
