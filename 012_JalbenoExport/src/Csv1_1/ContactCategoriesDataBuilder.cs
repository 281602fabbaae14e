/*
 * Writes contact categories to CSV as id, name and last change information, by giving the
 * CsvDataBuilder base one header name and value function per column.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using System;
using System.Collections.Generic;

namespace Jalbeno.Export.Csv1_1
{
    /// <summary>
    /// Row type is ts_DataContactCategory from the personal data classes, and only the column table
    /// is defined here.
    /// </summary>
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
    {        
        /// <summary>
        /// Initializes all columns that will processed for each <see cref="ts_DataContactCategory"/> to create
        /// the CSV file after the call of <see cref="BuildCsvStream(List{ts_DataContactCategory})"/>
        /// </summary>
        /// <returns></returns>
        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
        {
            // The header ContactCategoryId reads the property spelled ContactCategoryID. The name
            // passes through ConvertLineBreaks before it reaches the CSV, as the other free text
            // columns do.
            return new Tuple<string, Func<ts_DataContactCategory, object>>[] {                
                new Tuple<string, Func<ts_DataContactCategory, object>>("ContactCategoryId",(data) => data.ContactCategoryID),
                new Tuple<string, Func<ts_DataContactCategory, object>>("Name",(data) => ExportHelper.ConvertLineBreaks(data.Name)),                
                new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedOn",(data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedBy",(data) => ExportHelper.GetUserName(data.UserModified)),                
            };
        }
    }
}
