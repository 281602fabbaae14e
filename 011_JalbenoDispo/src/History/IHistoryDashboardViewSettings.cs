namespace Jalbeno.Dispo.History
{
    using System;


    /// <summary>
    /// Service to display the history dashboard view settings dialog.
    /// </summary>
    public interface IHistoryDashboardViewSettings
    {
        /// <summary>
        /// Show the editor dialog for the specified <paramref name="settings"/>.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="handle">The dialog´s owner handle.</param>
        Boolean ShowEditor(HistoryDashboardViewSettings settings, IntPtr handle);
    }
}
