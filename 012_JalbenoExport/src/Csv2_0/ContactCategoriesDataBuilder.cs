/*
 * Exports contact categories as rows of contactcategories.csv, each with an id, a name and a
 * modification date, and describes those three columns. InitializeFunctions supplies the row
 * values, and GetMetaData supplies the column types and localized labels. Both use
 * IdentityColumnName for the key column.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Extension of <see cref="CsvDataBuilder" />
    /// for <see cref="ts_DataContactCategory" /> - Contact Categories.
    /// </summary>
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>, ICsvMetaDataProvider
    {
        #region Fields

        /// <summary>
        /// File name of Contact Categories file.
        /// </summary>
        public const string FileName = "contactcategories.csv";

        public const string IdentityColumnName = "ContactCategoryId";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Name is passed through ExportHelper.ConvertLineBreaks before export. No other text
        /// column in these builders gets this step. LastModified is formatted by
        /// GetInvariantLongDate, as in the other builders.
        /// </summary>
        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
        {
            return new[]
            {
                new Tuple<string, Func<ts_DataContactCategory, object>>(
                    IdentityColumnName,
                    data => data.ContactCategoryID),
                new Tuple<string, Func<ts_DataContactCategory, object>>(
                    "Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataContactCategory, object>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified))
            };
        }

        /// <summary>
        /// Get the Metadata for ContactCategories
        /// </summary>
        /// <param name="cultures">All available cultures</param>
        /// <returns>Metadata as CsvFile</returns>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // DisplayFormat uses the bracketed form [Name] to show a category by its name; the
            // file's labels come from the ts_DataContactCategory_C type.
            CsvFile metadata = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[Name]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(
                typeof(ts_DataContactCategory_C),
                cultures)
            };

            // The three columns match InitializeFunctions in name and order. The key column gets
            // no localized names, and the date column comes from the same
            // CreateLastModifiedOnCsvColumn helper that every builder here uses.
            metadata.Columns = new[]
                {
                    new CsvColumn
                    {
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContactCategory>(
                            a => a.Name,
                            cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                };

            return metadata;

        }

        #endregion Methods
    }
}
