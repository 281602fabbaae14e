/*
 * Supplies the four CSV columns for ts_DataContactCategory records, each a column name paired with
 * a lambda that reads one value from the record.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
    {
        protected override Tuple<string, Func<ts_DataContactCategory, Object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataContactCategory, Object>>[] {
                new Tuple<string, Func<ts_DataContactCategory, Object>>("ContactCategoryId", (data) => data.ContactCategoryID),
                new Tuple<string, Func<ts_DataContactCategory, Object>>("Name", (data) => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataContactCategory, Object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<ts_DataContactCategory, Object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
