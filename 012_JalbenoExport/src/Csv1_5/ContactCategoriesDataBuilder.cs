/*
 * Exports ts_DataContactCategory records as four named values for the CsvDataBuilder base: id,
 * name, modification date and user.
 */
using System;

using Jalbeno.DataClasses.Personal;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
	public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
	{
		/// <summary>
		/// Uses the Tuple constructor instead of Tuple.Create, with the same result; Name goes
		/// through ExportHelper.ConvertLineBreaks, the only field transformed here apart from the
		/// two modification fields.
		/// </summary>
		protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
		{
			return new Tuple<string, Func<ts_DataContactCategory, object>>[]
			{
				new Tuple<string, Func<ts_DataContactCategory, object>>("ContactCategoryId", data => data.ContactCategoryID),
				new Tuple<string, Func<ts_DataContactCategory, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
				new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
				new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
			};
		}
	}
}
