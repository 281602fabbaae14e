/*
 * Exports contact categories as CSV rows of id, name and modification info, supplying the column
 * layout to CsvDataBuilder through InitializeFunctions.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    /// Each exported row corresponds to one ts_DataContactCategory record.
    /// </summary>
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
    {
        /// <summary>
        /// Four pairs in header order. The header ContactCategoryId is spelled differently from the
        /// ContactCategoryID property it reads.
        /// </summary>
        protected override Tuple<string, Func<ts_DataContactCategory, Object>>[] InitializeFunctions()
        {
            // Name goes through ConvertLineBreaks before export, the only text value in these
            // layouts handled this way. The id is returned as is.
            return new Tuple<string, Func<ts_DataContactCategory, Object>>[]
                   {
                       new Tuple<string, Func<ts_DataContactCategory, Object>>(
                                              "ContactCategoryId",
                                              (data) => data.ContactCategoryID),
                       new Tuple<string, Func<ts_DataContactCategory, Object>>(
                                              "Name",
                                              (data) => data.Name.ConvertLineBreaks()),
                       new Tuple<string, Func<ts_DataContactCategory, Object>>(
                                              "LastModifiedOn",
                                              (data) => data.LastModified.GetInvariantLongDate()),
                       new Tuple<string, Func<ts_DataContactCategory, Object>>(
                                              "LastModifiedBy",
                                              (data) => data.UserModified.GetUserName())
                   };
        }
    }
}
