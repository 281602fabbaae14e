/*
 * Declares daily schedule creation: documents built from a plan configuration, optionally for one
 * activity, new schedule records, and a stream variant selected by asPdf.
 */
using System.IO;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core {
	public interface IDailyScheduleService {
		string CreateDocument(DailySchedulePlanConfiguration config);
		string CreateDocument(ts_DataActivity activity,
			DailySchedulePlanConfiguration config);

		ts_DataDailySchedule CreateNewDailySchedule();

		/// <summary>
		/// [UsedImplicitly] marks this member as reached without visible callers.
		/// </summary>
		[UsedImplicitly]
		MemoryStream CreateDocumentForVelmetraWeb(DailySchedulePlanConfiguration config, bool asPdf);

	}
}
