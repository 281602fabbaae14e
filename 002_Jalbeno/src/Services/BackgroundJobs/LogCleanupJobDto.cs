/*
 * Log cleanup job record that adds its typed settings and passes LogCleanupJob as the job type to
 * JobDto.
 */
using System;
using Jalbeno.Data.Models;

namespace Jalbeno.Services.BackgroundJobs;

public record LogCleanupJobDto(
    int JobId,
    string Name,
    string Description,
    bool IsActive,
    LogCleanupJobSettings Settings,
    TriggerSettings TriggerSettings,
    DateTime Lc,
    int Uc,
    DateTime Lm,
    int Um) : JobDto(JobId, Name, Description, IsActive, TriggerSettings, Lc, Uc, Lm, Um, AutomaticBackgroundJobType.LogCleanupJob);
