namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    /// Stellt Benutzereinstellungen für das PlanModule bereit.
    /// </summary>
    public class DispositionUserSettings
    {
        /// <summary>
        /// A plain per-user flag that defaults to false; no logic is attached to it here.
        /// </summary>
        public bool UserDailyScheduleService { get; set; }
    }
}
