/*
 * Exports activity categories to CSV and also describes that file. One method maps each
 * ts_DataActivityType to cell values, and GetMetaData returns a CsvFile naming the file, its
 * display format, localized names and typed columns. IdentityColumnName is used by both methods,
 * so the key header is the same in the rows and in the description. The first four metadata
 * columns carry the same names, in the same order, as the value functions, and a change to either
 * side must keep them aligned.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Name given to the file in GetMetaData.
        /// </summary>
        public const string FileName = "activitycategories.csv";
        /// <summary>
        /// Header of the key column, used both for the first value function and for the Int column
        /// in the metadata.
        /// </summary>
        public const string IdentityColumnName = "ActivityCategoryId";

        /// * ActivityCategoryId
        /// * Type
        /// * Name
        /// * PublishName
        /// * LastModifiedOn
        /// * LastModifiedBy
        protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
        {
            // Type writes the Category enum with the "D" format, which gives its underlying number
            // rather than the member name; a member whose value is 2 exports as "2". The metadata
            // declares this column as an enum type built from ts_Category.
            return new[]
                {
                    Tuple.Create<string, Func<ts_DataActivityType, object>>(IdentityColumnName, activityCategory => activityCategory.ActivityTypeId),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("Type", activityCategory => activityCategory.Category.ToString("D")),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("Name", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.Name)),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("PublishName", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.PrintName)),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                };
        }

        /// <summary>
        /// Builds a new CsvFile on each call. Every culture passed in reaches each localized-name
        /// helper, and with no arguments cultures is an empty array.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var metaData = new CsvFile
                {
                    Name = FileName,
                    DisplayFormat = "Name",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataActivityType_C), cultures),
                    Columns = new[]
                    {
                        new CsvColumn
                        {
                            // Unlike Type, Name and PublishName, this column gets no
                            // LocalizedNames.
                            Name = IdentityColumnName,
                            DataType = CsvDataType.Int
                        },
                        new CsvColumn
                        {
                            Name = "Type",
                            DataType = CsvDataType.CreateEnumDataType<ts_Category>(cultures),
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.Category, cultures)
                        },
                        new CsvColumn
                        {
                            Name = "Name",
                            DataType = CsvDataType.String,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.Name, cultures),
                        },
                        new CsvColumn
                        {
                            Name = "PublishName",
                            DataType = CsvDataType.String,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.PrintName, cultures),
                        },
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                    }
                };
            return metaData;
        }
    }
}
