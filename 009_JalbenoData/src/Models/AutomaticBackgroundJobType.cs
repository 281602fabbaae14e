namespace Jalbeno.Data.Models;

/// <summary>
/// Typen automatischer Hintergrundjobs.
/// </summary>
public enum AutomaticBackgroundJobType
{
    /// <summary>
    /// Exchange Synchronisationsjob.
    /// </summary>
    ExchangeJob = 1,

    /// <summary>
    /// Log-Bereinigungsjob.
    /// </summary>
    LogCleanupJob = 2,

    /// <summary>
    /// Spielplandaten-Import.
    /// </summary>
    ScheduleDataImport = 3,

    /// <summary>
    /// Spielplan-Export (012's RunExportJob, "exportjob").
    /// </summary>
    ScheduleExport = 4
}
