/*
 * Defines the CSV columns for ts_DataContactCategory records: id, name, and the last-modified date
 * and user, each given as a column name paired with a value selector.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7
{
	/// <summary>
	/// Builds a list of values of the ts_DataContactCategory class that can be exported as a CSV file.
	/// </summary>
	public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
	{
		protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
		{
			// Name is the only column whose text is altered, through
			// ExportHelper.ConvertLineBreaks. The id column is spelled ContactCategoryId although
			// the property is ContactCategoryID.
			return new[]
			{
				new Tuple<string, Func<ts_DataContactCategory, object>>("ContactCategoryId",
					data => { return data.ContactCategoryID; }),
				new Tuple<string, Func<ts_DataContactCategory, object>>(nameof(ts_DataContactCategory.Name),
					data => { return ExportHelper.ConvertLineBreaks(data.Name); }),
				new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedOn",
					data => { return ExportHelper.GetInvariantLongDate(data.LastModified); }),
				new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedBy",
					data => { return ExportHelper.GetUserName(data.UserModified); })
			};
		}
	}
}
