/*
 * Describes the export of ts_DataBuehnenJahrbuchSubdivision records as seven name and reader pairs
 * for the CsvDataBuilder base: five fields are read straight from the record, and the two
 * modification fields go through ExportHelper.
 */
using System;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;

namespace Jalbeno.Export.Csv1_5
{
	public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>
	{
		/// <summary>
		/// Each lambda takes one record and returns its value boxed as object, so Sort and
		/// DisplayNumber are returned unchanged; unlike in ContactCategoriesDataBuilder, Name is
		/// returned without going through ExportHelper.ConvertLineBreaks.
		/// </summary>
		protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
		{
			return new Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[]
			{
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("SubdivisionId", data => data.SubdivisionId),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("FormId", data => data.FormId),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Name", data => data.Name),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Sort", data => data.Sort),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("DisplayNumber", data => data.DisplayNumber),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
				Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
			};
		}
	}
}
