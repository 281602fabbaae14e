/*
 * Typed view of a stored release-duties job. It adds its own settings to the shared JobDto fields
 * and fixes the job type to ReleaseDuties.
 */
using System.Text.Json.Serialization;
using Jalbeno.Data.Models;
using Jalbeno.Services.BackgroundJobs.Core;

namespace Jalbeno.Services.BackgroundJobs;

public record ReleaseDutiesJobDto(
    int JobId,
    string Name,
    string Description,
    bool IsActive,
    ReleaseDutiesJobSettings Settings,
    TriggerSettings TriggerSettings,
    DateTime? LastSuccessfulExecution
) : JobDto(
    JobId,
    Name,
    Description,
    IsActive,
    TriggerSettings,
    AutomaticBackgroundJobType.ReleaseDuties,
    LastSuccessfulExecution
)
{
}
