namespace Jalbeno.Dispo.Import
{
  using System;

  /// <summary>
  /// Es werden die Einstellungen für den Schedule Data Import übergeben.
  /// </summary>
  public class ScheduleDataImportSettingsEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ScheduleDataImportSettingsEventArgs"/> class.
    /// </summary>
    public ScheduleDataImportSettingsEventArgs()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ScheduleDataImportSettingsEventArgs"/> class.
    /// </summary>
    /// <param name="settings">The settings.</param>
    public ScheduleDataImportSettingsEventArgs(ScheduleDataImportSettings settings)
    {
      // A handler may replace Settings, and the controller reads this property back after raising
      // the event.
      this.Settings = settings;
    }

    /// <summary>
    /// Gets or sets the settings.
    /// </summary>
    /// <value>
    /// The settings.
    /// </value>
    public ScheduleDataImportSettings Settings { get; set; }
  }
}
