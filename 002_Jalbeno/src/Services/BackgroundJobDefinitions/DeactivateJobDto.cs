/*
 * Request naming the stored job to unregister and mark inactive.
 */
namespace Jalbeno.Services.BackgroundJobDefinitions;

public record DeactivateJobDto(int JobId);
