namespace Jalbeno.Dispo.Import
{
  using System;

  /// <summary>
  /// Dient zum Ermitteln des ImportNames.
  /// </summary>
  public class ScheduleDataImportInitializeImportNameEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ScheduleDataImportInitializeImportNameEventArgs" /> class.
    /// </summary>
    /// <param name="importName">Name of the import.</param>
    public ScheduleDataImportInitializeImportNameEventArgs(string importName)
    {
      // This starts as the default name; handlers may overwrite it, and the last one to set it
      // wins.
      this.ImportName = importName;
    }

    /// <summary>
    /// Gets or sets the name of the import.
    /// </summary>
    /// <value>
    /// The name of the import.
    /// </value>
    public string ImportName { get; set; }
  }
}
