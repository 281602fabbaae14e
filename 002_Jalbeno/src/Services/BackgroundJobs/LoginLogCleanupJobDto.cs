/*
 * Typed record for the login log cleanup job with its type fixed to LoginLogCleanup; its retention
 * setting comes from the inherited settings class.
 */
using Jalbeno.Core.Settings;
using Jalbeno.Data.Models;

namespace Jalbeno.Services.BackgroundJobs;

public class LoginLogCleanupJobSettings : LogCleanupJobSettings
{
}

public record LoginLogCleanupJobDto(int JobId, string Name, string? Description, bool IsActive, LoginLogCleanupJobSettings Settings, TriggerSettings TriggerSettings, DateTime? LastSuccessfulExecution) :
    JobDto(JobId, Name, Description, IsActive, TriggerSettings, AutomaticBackgroundJobType.LoginLogCleanup, LastSuccessfulExecution);
