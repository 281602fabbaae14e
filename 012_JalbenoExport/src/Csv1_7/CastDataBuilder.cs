/*
 * Defines the CSV columns for CastOrProductionTeamExportModel rows, each linking an activity, a
 * role and a person, as pairs of column name and value selector.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7
{
	/// <summary>
	/// Builds a list of values of the CastOrProductionTeamExportModel class that can be exported as a CSV file.
	/// </summary>
	public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
	{
		/// <summary>
		/// Activity, Role and Person must be set on every row, because the id selectors dereference
		/// them directly without a null check.
		/// </summary>
		protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
		{
			// The person column is named PersId, not PersonId. Sort is the last entry here and
			// takes its value from CastOrderIndex.
			return new[]
			{
				new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("ActivityId",
					data => { return data.Activity.ActivityId; }),

				new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("RoleId",
					data => { return data.Role.RoleId; }),

				new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("PersId",
					data => { return data.Person.PersonId; }),

				new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn",
					data => { return ExportHelper.GetInvariantLongDate(data.LastModified); }),

				new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedBy",
					data => { return ExportHelper.GetUserName(data.UserModified); }),

				new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("Sort",
					data => { return data.CastOrderIndex; })
			};
		}
	}
}
