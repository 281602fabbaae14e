namespace Jalbeno.Dispo.Import
{
  using Jalbeno.Core.Import;

  /// <summary>
  /// The registered schedule data import providers, by id.
  /// </summary>
  public interface IScheduleDataImportManager : IConfigurableImportManager<IScheduleDataImportProvider>
  {
  }
}
