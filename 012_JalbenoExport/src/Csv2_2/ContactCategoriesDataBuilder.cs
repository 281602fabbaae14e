/*
 * Exports contact categories as contactcategories.csv with three columns: id, name and
 * last-modified time. GetMetaData describes them, listing the columns in the same order and under
 * the same header names as the selectors in InitializeFunctions.
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;


namespace Jalbeno.Export.Csv2_2
{
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>, ICsvMetaDataProvider
    {
        public const string FileName = "contactcategories.csv";

        /// <summary>
        /// The header spelling differs from the ContactCategoryID property the value is read from,
        /// so the header is not derived from that property's name.
        /// </summary>
        public const string IdentityColumnName = "ContactCategoryId";

        /// <summary>
        /// The name passes through ExportHelper.ConvertLineBreaks before output, and the timestamp
        /// is written in invariant long date-time form.
        /// </summary>
        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
            => new[]
            {
                new Tuple<string, Func<ts_DataContactCategory, object>>(IdentityColumnName, data => data.ContactCategoryID),
                new Tuple<string, Func<ts_DataContactCategory, object>>(nameof(ts_DataContactCategory.Name), data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified)),
            };

        /// <summary>
        /// Only the name and last-modified columns get localized names; the id column carries just
        /// its header and type. Rows display as the bracketed Name value, and the file's own
        /// localized names come from the ts_DataContactCategory_C type.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
            => new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[" + nameof(ts_DataContactCategory.Name) + "]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataContactCategory_C), cultures),
                Columns = new[]
                {
                    new CsvColumn {Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn
                    {
                        Name = nameof(ts_DataContactCategory.Name),
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContactCategory>(x => x.Name, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
    }
}
