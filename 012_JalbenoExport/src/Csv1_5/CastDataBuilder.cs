/*
 * Maps CastOrProductionTeamExportModel entries to five named values for the CsvDataBuilder base:
 * ids taken from the nested Activity, Role and Person objects, plus the modification date and
 * user.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
	public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
	{
		/// <summary>
		/// The first three readers reach one level into nested objects instead of reading the model
		/// itself; the name PersId here differs from the PersonId used by
		/// BuehnenJahrbuchPersonsFunctionsDataBuilder.
		/// </summary>
		protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
		{
			return new Tuple<string, Func<CastOrProductionTeamExportModel, object>>[]
			{
				Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>("ActivityId", data => data.Activity.ActivityId),
				Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>("RoleId", data => data.Role.RoleId),
				Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>("PersId", data => data.Person.PersonId),
				Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
				Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
			};
		}
	}
}
