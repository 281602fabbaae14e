/*
 * Lists the columns of the role CSV file and how each one is read from a ts_DataRole row.
 * InitializeFunctions overrides the CsvDataBuilder member and pairs each column name from
 * RoleFileSchema with a selector. The class keeps no state of its own.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
	public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
	{
		#region overrides of CSVDataBuilder

		/// <summary>
		/// Initializes the function list.
		/// </summary>
		/// <returns>A list with tuples combining field names and return types with their methods.</returns>
		protected override Tuple<string, Func<ts_DataRole, dynamic>>[] InitializeFunctions()
		{
			// The LeadingTeamIdField column is filled from RoleTypeId. The three sort columns come
			// from Pos, Leporello and Plakat, in that order. Both flags pass through
			// ConvertBoolToString and the name passes through ConvertLineBreaks.
			var funcs = new[]
			{
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.RoleIdField.Name,
					data => data.RoleId),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.NameField.Name,
					data => data.Name.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.LeadingTeamIdField.Name,
					data => data.RoleTypeId),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.Sort0Field.Name,
					data => data.Pos),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.Sort1Field.Name,
					data => data.Leporello),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.Sort2Field.Name,
					data => data.Plakat),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.IsStarRoleField.Name,
					data => data.IsStarRole.ConvertBoolToString()),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.LastModifiedField.Name,
					production => production.LastModified.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.LastModifiedByField.Name,
					production => production.UserModified.GetUserName()),
				new Tuple<string, Func<ts_DataRole, dynamic>>(
					RoleFileSchema.IsProductionTeamField.Name,
					production => production.IsProductionTeam.ConvertBoolToString())
			};

			// Each call builds a new array, so no instance is shared between callers.
			return funcs;
		}

		#endregion
	}
}
