/*
 * Defines the CSV columns for exporting contact categories, pairing each header with a function
 * that reads the value from one ts_DataContactCategory.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using System;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
    {
        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
        {
            return new[]
            {
                new Tuple<string, Func<ts_DataContactCategory, object>>("ContactCategoryId", data => data.ContactCategoryID),
                new Tuple<string, Func<ts_DataContactCategory, object>>("Name", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedOn", data => ((ts_DataClass)data).LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedBy", data => ((ts_DataClass)data).UserModified.GetUserName())
            };
        }
    }
}
