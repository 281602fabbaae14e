/*
 * Supplies the CsvDataBuilder base with six named value readers for ts_DataContract records,
 * mapping PersonId, BJBAufgabeNr, BJBSort and BJBGenPos to English names and appending the
 * modification date and user.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
	public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>
	{
		/// <summary>
		/// Builds a new array on every call; the last two readers pass the raw values through
		/// ExportHelper.GetInvariantLongDate and ExportHelper.GetUserName instead of returning them
		/// unchanged.
		/// </summary>
		protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
		{
			return new Tuple<string, Func<ts_DataContract, object>>[]
			{
				Tuple.Create<string, Func<ts_DataContract, object>>("PersonId", data => data.PersonId),
				Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId", data => data.BJBAufgabeNr),
				Tuple.Create<string, Func<ts_DataContract, object>>("Sort", data => data.BJBSort),
				Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", data => data.BJBGenPos),
				Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
				Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
			};
		}
	}
}
