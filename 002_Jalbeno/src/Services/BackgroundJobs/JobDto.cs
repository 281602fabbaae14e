using System.Text.Json.Serialization;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.Services.BackgroundJobs;

/// <summary>
/// The discriminator names written to JSON decide which subtype is created on deserialization;
/// renaming them breaks stored or sent payloads.
/// </summary>
[JsonDerivedType(typeof(ExchangeJobDto), "ExchangeJob")]
[JsonDerivedType(typeof(LogCleanupJobDto), "LogCleanupJob")]
// so the json ser/deserialize works, this is just a hack to make it easier to deal with them, they could also be separated and interfaces/abstract classes could be used
public record JobDto(int JobId, string Name, string? Description, bool IsActive, TriggerSettings TriggerSettings, DateTime Lc, int Uc, DateTime Lm, int Um, Data.Models.AutomaticBackgroundJobType JobType) {
	/// <summary>
	/// Sometimes (e.g. when deserializing), it is easier to tell which subtype this is by calling this function rather than using patternmatching in the receiving code.
	/// </summary>
	/// <exception cref="BadRequestException"></exception>
	public T Cast<T>() where T : JobDto =>
		this as T ?? throw new BadRequestException($"Job type was expected to be {typeof(T).Name} but is {GetType().Name}", false);
}
