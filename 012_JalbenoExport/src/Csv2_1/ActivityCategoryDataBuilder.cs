/*
 * Turns activity category records of type ts_DataActivityType into rows of the
 * "activitycategories.csv" export, and describes that file's layout for CSV metadata.
 * InitializeFunctions pairs each column name with a function that pulls that column's value from
 * one record. GetMetaData declares the same columns in the same order, with their data types and
 * localized names for the requested cultures. The two lists have to be kept in step: a column
 * added, removed or reordered in one method needs the same change in the other. The shared
 * constants FileName and IdentityColumnName keep the file name and key column name the same in
 * both places.
 */
namespace Jalbeno.Export.Csv2_1
{
    using System;
    using System.Globalization;
    using System.Linq.Expressions;
    using DataClasses;
    using DataClasses.Dispo;
    using Framework.Csv.MetaData;
    using Jalbeno.Core.Export;
    using Jalbeno.Export.Csv;

    /// <summary>
    /// Represents a @class which builds export data for activity categories.
    /// </summary>
    public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The file name.
        /// </summary>
        public const string FileName = "activitycategories.csv";

        /// <summary>
        /// The identitiy column name.
        /// </summary>
        public const string IdentityColumnName = "ActivityCategoryId";

        /// <summary>
        /// Initializes the functions for the columns of the csv file.
        /// </summary>
        /// <returns>A tuple array which contains the column name and the function to extract the
        /// column data from the activity category data object.</returns>
        protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
        {
            // Each tuple is one column, in file order, with the extractor applied to one record.
            // The "Type" column uses the enum format "D", which writes the underlying integer
            // rather than the member name: a Category whose underlying value is 2 is written as
            // "2". This matches the enum data type declared for that column in GetMetaData, so the
            // number can be mapped back to localized member names. Name and PrintName go through
            // ConvertLineBreaks before export. LastModified goes through GetInvariantLongDate, so
            // the date text does not depend on the current culture.
            return new[]
                                        {
                                                Tuple.Create<string, Func<ts_DataActivityType, object>>(
                                                        IdentityColumnName, activityCategory => activityCategory.ActivityTypeId),
                                                Tuple.Create<string, Func<ts_DataActivityType, object>>(
                                                        "Type",
                                                        activityCategory =>
                                                                (activityCategory.Category).ToString("D")),
                                                Tuple.Create<string, Func<ts_DataActivityType, object>>(
                                                        "Name",
                                                        activityCategory => activityCategory.Name.ConvertLineBreaks()),
                                                Tuple.Create<string, Func<ts_DataActivityType, object>>(
                                                        "PublishName",
                                                        activityCategory => activityCategory.PrintName.ConvertLineBreaks()),
                                                Tuple.Create<string, Func<ts_DataActivityType, object>>(
                                                        "LastModifiedOn",
                                                        data => data.LastModified.GetInvariantLongDate())
                                        };
        }

        /// <summary>
        /// Gets the meta data classes for creating an CSV file from the export data.
        /// </summary>
        /// <returns>The meta data classes.</returns>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file-level localized names are taken from ts_DataActivityType_C, while the
            // column names below are taken from properties of ts_DataActivityType. DisplayFormat
            // holds "Name", the same text as the name of the Name column. The cultures array is
            // passed to every localization helper, so all file and column labels are built for the
            // same set of cultures.
            var result =
                    new CsvFile
                            {
                                    Name = FileName,
                                    DisplayFormat = "Name",
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataActivityType_C)
                                            , cultures),
                                    Columns = new[]
                                            {
                                                    new CsvColumn
                                                            {
                                                                    // The identity column takes its name from the same
                                                                    // constant as the first extractor, so the key column
                                                                    // name cannot drift between data and metadata. It is
                                                                    // the only column here declared as Int, and it gets
                                                                    // no LocalizedNames, unlike the Type, Name and
                                                                    // PublishName columns.
                                                                    Name = IdentityColumnName,
                                                                    DataType = CsvDataType.Int
                                                            },
                                                    new CsvColumn
                                                            {
                                                                    Name = "Type",
                                                                    DataType =
                                                                            CsvDataType.CreateEnumDataType<
                                                                                    ts_Category>(cultures),
                                                                    LocalizedNames =
                                                                            ExportHelper
                                                                            .CreateLocalizedNamesForProperty<
                                                                                    ts_DataActivityType>(
                                                                                    a => a.Category, cultures)
                                                            },
                                                    new CsvColumn
                                                            {
                                                                    Name = "Name",
                                                                    DataType = CsvDataType.String,
                                                                    LocalizedNames =
                                                                            ExportHelper
                                                                            .CreateLocalizedNamesForProperty<
                                                                                    ts_DataActivityType>(
                                                                                    a => a.Name, cultures)
                                                            },
                                                    new CsvColumn
                                                            {
                                                                    Name = "PublishName",
                                                                    DataType = CsvDataType.String,
                                                                    LocalizedNames =
                                                                            ExportHelper
                                                                            .CreateLocalizedNamesForProperty<
                                                                                    ts_DataActivityType>(
                                                                                    a => a.PrintName, cultures)
                                                            },
                                                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                            }
                            };

            // A new CsvFile with a new column array is built on every call, and nothing is cached
            // between calls. The last column comes from CreateLastModifiedOnCsvColumn and stands
            // in the fifth position, matching the fifth extractor, "LastModifiedOn", in
            // InitializeFunctions.
            return result;
        }
    }
}
