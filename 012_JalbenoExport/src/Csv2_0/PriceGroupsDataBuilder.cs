/*
 * Turns price-category records into rows of pricegroups.csv and describes that file's layout for
 * the CSV metadata. InitializeFunctions gives the base builder a column name and a value function
 * for each column. GetMetaData declares the same columns with data types and names localized for
 * the requested cultures, so a rename has to be made in both lists.
 */
namespace Jalbeno.Export.Csv2_0
{
    using System;
    using System.Globalization;

    using Jalbeno.Core.Attachments;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    public class PriceGroupsDataBuilder : Core.Export.CsvDataBuilder<ts_DataPriceCategory>, ICsvMetaDataProvider
    {
        public const string FileName = "pricegroups.csv";
        /// <summary>
        /// Shared by the row function and the metadata column so the identity name is spelled once;
        /// the other column names are repeated as literals in both methods.
        /// </summary>
        public const string IdentityColumnName = "PriceGroupId";

        protected override Tuple<string, Func<ts_DataPriceCategory, object>>[] InitializeFunctions()
        {
            // The text fields go through ConvertLineBreaks and the timestamp through
            // GetInvariantLongDate, while the id is written as the raw value.
            return new[]
                       {
                           new Tuple<string, Func<ts_DataPriceCategory, object>>(IdentityColumnName, data => data.PriceCategoryId),
                           new Tuple<string, Func<ts_DataPriceCategory, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.ShortName)),
                           new Tuple<string, Func<ts_DataPriceCategory, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                           new Tuple<string, Func<ts_DataPriceCategory, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
                       };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Rows are displayed by their Name column. The file's own localized names come from
            // the ts_DataPriceCategory_C type, while the column names come from properties of
            // ts_DataPriceCategory.
            var csvFile = new CsvFile {
                                          Name = FileName,
                                          DisplayFormat = "Name",
                                          LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataPriceCategory_C), cultures)
                                      };
            // The identity column carries no localized names, and the LastModifiedOn column comes
            // from a shared helper.
            csvFile.Columns = new[]
                                  {
                                      new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                      new CsvColumn { Name = "ShortName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPriceCategory>(a => a.ShortName, cultures) },
                                      new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPriceCategory>(a => a.Name, cultures) },
                                      ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                  };
            return csvFile;
        }
    }
}
