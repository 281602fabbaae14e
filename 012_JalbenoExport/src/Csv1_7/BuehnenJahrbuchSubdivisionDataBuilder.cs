/*
 * Defines the CSV columns for ts_DataBuehnenJahrbuchSubdivision records as pairs of column name
 * and value selector, returned by InitializeFunctions as an array of seven entries.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7
{
	/// <summary>
	/// Builds a list of values of the ts_DataBuehnenJahrbuchSubdivision class that can be exported as a CSV file.
	/// </summary>
	public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>
	{
		/// <summary>
		/// The first five column names come from the properties via nameof, so renaming one of
		/// those properties also renames its column header.
		/// </summary>
		protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
		{
			// Only the last two columns use fixed names that differ from their source properties.
			// LastModified is formatted through ExportHelper.GetInvariantLongDate and UserModified
			// is resolved through ExportHelper.GetUserName rather than returned directly.
			return new[]
			{
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(nameof(ts_DataBuehnenJahrbuchSubdivision.SubdivisionId),
					data => { return data.SubdivisionId; }),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(nameof(ts_DataBuehnenJahrbuchSubdivision.FormId),
					data => { return data.FormId; }),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(nameof(ts_DataBuehnenJahrbuchSubdivision.Name),
					data => { return data.Name; }),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(nameof(ts_DataBuehnenJahrbuchSubdivision.Sort),
					data => { return data.Sort; }),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(nameof(ts_DataBuehnenJahrbuchSubdivision.DisplayNumber),
					data => { return data.DisplayNumber; }),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedOn",
					data => { return ExportHelper.GetInvariantLongDate(data.LastModified); }),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedBy",
					data => { return ExportHelper.GetUserName(data.UserModified); })
			};
		}
	}
}
