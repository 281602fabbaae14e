/*
 * Describes the contact categories CSV file, with one row per ts_DataContactCategory holding its
 * id, name and modification date. InitializeFunctions supplies the per-row values by column name,
 * and GetMetaData describes the same three columns with types and localized headers.
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using csv2CsvFile = Jalbeno.Framework.Csv.MetaData.CsvFile;

namespace Jalbeno.Export.Csv2_1
{
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>, ICsvMetaDataProvider
    {
        public const string FileName = "contactcategories.csv";
        /// <summary>
        /// Shared by the row function and the metadata column, so both name the identity column
        /// with the same string.
        /// </summary>
        public const string IdentityColumnName = "ContactCategoryId";

        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
        {
            // Name is passed through ExportHelper.ConvertLineBreaks before export, and
            // LastModified is formatted with GetInvariantLongDate.
            return new[]
            {
                new Tuple<string, Func<ts_DataContactCategory, object>>(IdentityColumnName,
                    data => data.ContactCategoryID),
                new Tuple<string, Func<ts_DataContactCategory, object>>("Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            };
        }

        public csv2CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Localized file names are taken from the type ts_DataContactCategory_C rather than
            // from a property. DisplayFormat refers to the Name column in brackets.
            var dataDescriptor = new csv2CsvFile
            {
                Name = FileName,
                DisplayFormat = "[Name]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataContactCategory_C),
                    cultures),
            };

            dataDescriptor.Columns = new[]
            {
                new CsvColumn
                {
                    // The identity column gets neither localized names nor a relation, unlike the
                    // Name column.
                    Name = IdentityColumnName, DataType = CsvDataType.Int,
                },
                new CsvColumn
                {
                    Name = "Name", DataType = CsvDataType.String,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty((ts_DataContactCategory a) => a.Name,
                            cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),

            };


            return dataDescriptor;
        }
    }
}
