/*
 * Exports contact categories to contactcategories.csv and describes that file's columns.
 * InitializeFunctions maps each column name to a function that reads one ts_DataContactCategory,
 * and GetMetaData returns the matching CsvFile layout with types and localized captions. Both
 * methods use the identity column name from one public constant, so the id column cannot differ
 * between values and metadata. The other column names are repeated literals.
 */
namespace Jalbeno.Export.Csv1_9
{
    using System;
    using System.Linq.Expressions;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.Export;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;
    using Jalbeno.Framework.Guard;

    /// <summary>
    /// CSV data provider for contact categories.
    /// </summary>
    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The file name.
        /// </summary>
        public const string FileName = "contactcategories.csv";

        /// <summary>
        /// Name of the identity column.
        /// </summary>
        public const string IdentityColumnName = "ContactCategoryId";

        /// <summary>
        /// Initializes the functions array.
        /// </summary>
        /// <returns>
        /// The <see cref="Func{ts_DataContactCategory,T}"/> array.
        /// </returns>
        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
        {
            // Name goes through ConvertLineBreaks before export, so the line breaks of a
            // multi-line category name are not written as stored. The last-modified columns reach
            // LastModified and UserModified by casting the row to ts_DataClass and then format
            // them with the shared date and user-name helpers.
            return new[] {
                        Tuple.Create<string, Func<ts_DataContactCategory, object>>(
                            IdentityColumnName,
                            data => data.ContactCategoryID),
                        Tuple.Create<string, Func<ts_DataContactCategory, object>>(
                            "Name", 
                            data => ExportHelper.ConvertLineBreaks(data.Name)),
                        Tuple.Create<string, Func<ts_DataContactCategory, object>>(
                            "LastModifiedOn",
                            data => ExportHelper.GetInvariantLongDate(((ts_DataClass)data).LastModified)),
                        Tuple.Create<string, Func<ts_DataContactCategory, object>>(
                            "LastModifiedBy",
                            data => ExportHelper.GetUserName(((ts_DataClass)data).UserModified))
                   };
        }

        /// <summary>
        /// Gets the meta information.
        /// </summary>
        /// <param name="cultures">
        /// The cultures.
        /// </param>
        /// <returns>
        /// The <see cref="CsvFile"/>.
        /// </returns>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // Only Name gets column-level localized captions. The Int identity column has neither
            // captions nor a relation, and the file caption comes from the
            // ts_DataContactCategory_C type instead of a property. DisplayFormat names the Name
            // column alone, without the brackets used for casts.
            return new CsvFile
                       {
                           Name = FileName,
                           DisplayFormat = "Name",
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataContactCategory_C), cultures),

                           Columns = new[]
                                         {
                                             new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                             new CsvColumn
                                                 {
                                                     Name = "Name",
                                                     DataType = CsvDataType.String,
                                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContactCategory>(a => a.Name, cultures)
                                                 },
                                             ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                             ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                                         }
                       };
        }
    }
}
