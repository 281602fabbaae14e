/*
 * Holds the settings of the Exchange calendar synchronisation job and the job record that carries
 * them. The record passes its shared fields on to JobDto, with the job type fixed to ExchangeJob.
 */
using System.Text.Json.Serialization;

namespace Jalbeno.Services.BackgroundJobs;

public class ExchangeCalendarSynchronisationJobSettings
{
	public int[] DepartmentIds { get; set; }
	public string CalendarName { get; set; }
	public string EmailDomain { get; set; }
	public int SynchronisationRangeStart { get; set; }
	public int SynchronisationRangeLength { get; set; }
	public string SubjectFormat { get; set; }
	public string BodyFormat { get; set; }
}

public record ExchangeJobDto(int JobId, string Name, string? Description, bool IsActive, ExchangeCalendarSynchronisationJobSettings Settings, TriggerSettings TriggerSettings, DateTime Lc, int Uc, DateTime Lm, int Um)
	: JobDto(JobId, Name, Description, IsActive, TriggerSettings, Lc, Uc, Lm, Um, Data.Models.AutomaticBackgroundJobType.ExchangeJob);
