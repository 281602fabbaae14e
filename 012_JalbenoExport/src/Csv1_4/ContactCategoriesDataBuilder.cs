/*
 * Builds the CSV columns for ts_DataContactCategory records from column-name and selector pairs
 * returned to the CsvDataBuilder base. The columns are the category id, the name and the two audit
 * fields.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
    /// <summary>
    /// Name is the only value passed through ExportHelper.ConvertLineBreaks before export. The id
    /// column reads ContactCategoryID, whose casing differs from its ContactCategoryId header.
    /// </summary>
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
    {
        #region Overrides of CsvDataBuilder<ts_DataContactCategory>

        /// <inheritdoc />
        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
            => new[]
            {
                new Tuple<string, Func<ts_DataContactCategory, object>>(
                    "ContactCategoryId", data => data.ContactCategoryID),
                new Tuple<string, Func<ts_DataContactCategory, object>>(
                    "Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataContactCategory, object>>(
                    "LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<ts_DataContactCategory, object>>(
                    "LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            };

        #endregion
    }
}
