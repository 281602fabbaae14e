/*
 * Turns activity category records into rows of activitycategories.csv and describes that file's
 * columns for consumers of the export. InitializeFunctions pairs each column name with a function
 * that reads the value from one record, and GetMetaData lists the same six columns in the same
 * order with types and per-culture display names. The two lists are matched by name and position,
 * so a column added, removed or moved in one must change in the other too.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
    public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>, ICsvMetaDataProvider
    {
        //muss so bleiben wegen Abwärtskompatibilität
        public const string FileName = "activitycategories.csv";
        /// <summary>
        /// ActivityDataBuilder's ActivityCategoryId relation points at this name, so renaming it
        /// changes the target of that reference as well.
        /// </summary>
        public const string IdentityColumnName = "ActivityCategoryId";

        /// <summary>
        /// Each tuple is a column header and the function that computes that column's value from
        /// one record; the order here is the column order and matches Columns in GetMetaData.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
        {
            // Category is formatted with "D", so an enum value is written as its number rather
            // than its name, e.g. a member whose value is 3 yields "3"; this fits the enum data
            // type declared for "Type" in the metadata.
            return new[]
            {
                Tuple.Create<string, Func<ts_DataActivityType, object>>(IdentityColumnName, activityCategory => activityCategory.ActivityTypeId),
                Tuple.Create<string, Func<ts_DataActivityType, object>>("Type", activityCategory => activityCategory.Category.ToString("D")),
                Tuple.Create<string, Func<ts_DataActivityType, object>>("Name", activityCategory => activityCategory.Name.ConvertLineBreaks()),
                Tuple.Create<string, Func<ts_DataActivityType, object>>("PublishName", activityCategory => activityCategory.PrintName.ConvertLineBreaks()),
                Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
            };
        }


        /// <summary>
        /// Builds the file description for the given cultures; every localized name below is
        /// produced once per culture passed in.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the column used to show a row, so "Name" must stay a column
            // name; the file's localized names come from ts_DataActivityType_C, not from the
            // record type itself.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataActivityType_C), cultures)
            };

            // The last two columns come from shared helpers, so the audit columns are described
            // the same way as in other exported files.
            csvFile.Columns = new[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                new CsvColumn { Name = "Type", DataType = CsvDataType.CreateEnumDataType<ts_Category>(cultures),
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.Category, cultures) },
                new CsvColumn { Name = "Name", DataType = CsvDataType.String,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.Name, cultures) },
                new CsvColumn { Name = "PublishName", DataType = CsvDataType.String,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.PrintName, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures),
            };

            return csvFile;
        }
    }
}
