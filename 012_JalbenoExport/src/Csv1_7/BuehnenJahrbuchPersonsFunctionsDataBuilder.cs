/*
 * Defines the CSV columns for ts_DataContract records as pairs of column name and value selector,
 * mapping PersonId, BJBAufgabeNr, BJBSort and BJBGenPos to the columns PersonId, FunctionId, Sort
 * and PositionDescription.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7
{
	/// <summary>
	/// Builds a list of values of the ts_DataContract class that can be exported as a CSV file.
	/// </summary>
	public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>
	{
		/// <summary>
		/// Each of the six tuples holds a column name and a function that reads that column's value
		/// from one record.
		/// </summary>
		protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
		{
			// The two last-modified columns are not raw values: the date goes through
			// ExportHelper.GetInvariantLongDate and the user through ExportHelper.GetUserName.
			return new[]
			{
				Tuple.Create<string, Func<ts_DataContract, object>>(nameof(ts_DataContract.PersonId),
					data => { return data.PersonId; }),
				Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId",
					data => { return data.BJBAufgabeNr; }),
				Tuple.Create<string, Func<ts_DataContract, object>>("Sort",
					data => { return data.BJBSort; }),
				Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription",
					data => { return data.BJBGenPos; }),
				Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn",
					data => { return ExportHelper.GetInvariantLongDate(data.LastModified); }),
				Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedBy",
					data => { return ExportHelper.GetUserName(data.UserModified); })
			};
		}
	}
}
