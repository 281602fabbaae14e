using System.Text.Json.Serialization;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.Services.BackgroundJobs;

/// <summary>
/// The discriminator names written to JSON decide which subtype is created on deserialization;
/// renaming them breaks stored or sent payloads.
/// </summary>
[JsonDerivedType(typeof(ExchangeJobDto), "ExchangeJob")]
[JsonDerivedType(typeof(LogCleanupJobDto), "LogCleanupJob")]
[JsonDerivedType(typeof(ScheduleDataImportJobDto), "ScheduleDataImportJob")]
[JsonDerivedType(typeof(ScheduleExportJobDto), "ScheduleExportJob")]
// so the json ser/deserialize works, this is just a hack to make it easier to deal with them, they could also be separated and interfaces/abstract classes could be used
public record JobDto(int JobId, string Name, string? Description, bool IsActive, TriggerSettings TriggerSettings, DateTime Lc, int Uc, DateTime Lm, int Um, Data.Models.AutomaticBackgroundJobType JobType) {
	/// <summary>The form of the jobs that carry their last successful run instead of the change stamps.</summary>
	public JobDto(int JobId, string Name, string? Description, bool IsActive, TriggerSettings TriggerSettings, Data.Models.AutomaticBackgroundJobType JobType, DateTime? LastSuccessfulExecution)
		: this(JobId, Name, Description, IsActive, TriggerSettings, default, 0, default, 0, JobType) => this.LastSuccessfulExecution = LastSuccessfulExecution;

	public DateTime? LastSuccessfulExecution { get; init; }

	/// <summary>
	/// Sometimes (e.g. when deserializing), it is easier to tell which subtype this is by calling this function rather than using patternmatching in the receiving code.
	/// </summary>
	/// <exception cref="BadRequestException"></exception>
	public T Cast<T>() where T : JobDto =>
		this as T ?? throw new BadRequestException($"Job type was expected to be {typeof(T).Name} but is {GetType().Name}", false);
}
