/*
 * Exports contact categories as a four-column CSV holding an integer ID, a name, and the
 * last-modified date and user. The metadata describes the same columns in the same order, using
 * Name as the display format and taking its labels from the ts_DataContactCategory_C type and the
 * Name property.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>, ICsvMetaDataProvider
    {
        public const String FileName = "contactcategories.csv";
        public const String IdentityColumnName = "ContactCategoryId";

        /// <summary>
        /// The ID is read from ContactCategoryID (capital D) but published under ContactCategoryId.
        /// Name goes through ConvertLineBreaks before it is exported, a step the text columns of
        /// the other builders here do not take.
        /// </summary>
        protected override Tuple<String, Func<ts_DataContactCategory, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<ts_DataContactCategory, Object>>[]
            {
                new Tuple<String, Func<ts_DataContactCategory, Object>>( IdentityColumnName, (data => data.ContactCategoryID)),
                new Tuple<String, Func<ts_DataContactCategory, Object>>( "Name", (data => data.Name.ConvertLineBreaks())),
                new Tuple<String, Func<ts_DataContactCategory, Object>>( "LastModifiedOn", (data => data.LastModified.GetInvariantLongDate())),
                new Tuple<String, Func<ts_DataContactCategory, Object>>( "LastModifiedBy", (data => data.UserModified.GetUserName()))
            };
        }

        /// <summary>
        /// The identity column is typed Int and gets no localized names; the audit columns come
        /// from the shared ExportHelper factories, just as in the other builders.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var result = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType( typeof( ts_DataContactCategory_C ), cultures),
                Columns = new[]
                    {
                        new CsvColumn {Name = IdentityColumnName, DataType = CsvDataType.Int},
                        new CsvColumn {Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContactCategory>( a => a.Name, cultures)},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                    }
            };
            return result;
        }
    }
}
