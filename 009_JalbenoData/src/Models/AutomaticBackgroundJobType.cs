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
    LogCleanupJob = 2
}
