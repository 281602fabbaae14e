/*
 * Describes a plan export job and the data that one export works with. ScheduleExportJobDto adds
 * its settings to the shared JobDto fields and fixes the job type to ScheduleExport. Those
 * settings point by id to a user and an export schedule. ScheduleExportDto carries one export's
 * name, path, period, filter, format and transfer options, as the IPlanExport contract asks.
 */
using System.Text.Json;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Jalbeno.Data.Models;

namespace Jalbeno.Services.BackgroundJobs;

public record ScheduleExportJobDto(
    int JobId,
    string Name,
    string Description,
    bool IsActive,
    ScheduleExportSettings Settings,
    TriggerSettings TriggerSettings,
    DateTime? LastSuccessfulExecution
) : JobDto(
    JobId,
    Name,
    Description,
    IsActive,
    TriggerSettings,
    AutomaticBackgroundJobType.ScheduleExport,
    LastSuccessfulExecution
);

/// <summary>
/// A plan export job contains a user id and a plan export id.
/// </summary>
public class ScheduleExportSettings
{
    public int UserId { get; set; }
    /// <summary>
    /// Id of the stored export schedule that this job exports.
    /// </summary>
    public int ExportScheduleId { get; set; }


}

public record ScheduleExportDto : IPlanExport
{
    public string ExportClass { get; set; }
    public string ExportPfad { get; set; }
    public ZipSettings ZipSettings { get; set; }
    public FileTransferSettings FileTransferSettings { get; set; }
    public string Name { get; set; }
    public Zeitraum ExportPeriod { get; set; }
    public Zeitraum CastExportPeriod { get; set; }
    public bool ExportCastData { get; set; }
    public ts_DataMailingList Filter { get; set; }
    public int ExportFormat { get; set; }
    public int PlanExportID { get; set; }
    public bool UseNoQuotes { get; set; }
    public char ValueSeparator { get; set; }

}
