/*
 * Extends IDataImportController with a settable schedule import provider and events for saving and
 * loading import settings and for initializing the import name.
 */
namespace Jalbeno.Dispo.Import
{
	using System;

    using Core.Import;

    using DataClasses.Plan;

	public interface IScheduleDataImportController : IDataImportController
	{
		void SetProvider(IScheduleDataImportProvider scheduleDataImportProvider);

		event EventHandler<ScheduleDataImportSettingsEventArgs> SaveScheduleDataImportSettings;

		event EventHandler<ScheduleDataImportSettingsEventArgs> LoadScheduleDataImportSettings;

		event EventHandler<ScheduleDataImportInitializeImportNameEventArgs> InitializeImportName;
	}
}
