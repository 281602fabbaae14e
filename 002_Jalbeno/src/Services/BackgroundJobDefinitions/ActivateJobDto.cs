/*
 * Request naming the stored job to register and mark active.
 */
namespace Jalbeno.Services.BackgroundJobDefinitions;

public record ActivateJobDto(int JobId);
