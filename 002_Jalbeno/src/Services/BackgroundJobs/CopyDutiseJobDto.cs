/*
 * Describes the duty copy job as a typed record whose job type is fixed to CopyDuties; its
 * settings class has no members.
 */
using Jalbeno.Data.Models;

namespace Jalbeno.Services.BackgroundJobs;

public class CopyDutiesJobSettings
{
}

public record CopyDutiesJobDto(int JobId, string Name, string? Description, bool IsActive, CopyDutiesJobSettings Settings, TriggerSettings TriggerSettings, DateTime? LastSuccessfulExecution) :
    JobDto(JobId, Name, Description, IsActive, TriggerSettings, AutomaticBackgroundJobType.CopyDuties, LastSuccessfulExecution);
