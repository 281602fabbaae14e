namespace Jalbeno.Dispo.Import
{
  using System.Collections.Generic;
  using Jalbeno.Core.Import;

  /// <summary>
  /// The scheduleDataImportManager.
  /// </summary>
  public class ScheduleDataImportManager : ConfigurableImportManagerBase<IScheduleDataImportProvider>, IScheduleDataImportManager
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ScheduleDataImportManager"/> class.
    /// </summary>
    /// <param name="providers">The providers.</param>
    public ScheduleDataImportManager(IEnumerable<IScheduleDataImportProvider> providers)
      : base(providers)
    {
    }
  }
}
