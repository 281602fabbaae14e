using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

using CsvDataType = Jalbeno.Framework.Csv.MetaData.CsvDataType;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    ///     This class is responsible for filling the DataTable, which holds the activity category data, from an activity category data set.
    /// </summary>
    public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>, ICsvMetaDataProvider
    {
        #region Public constants

        /// <summary>
        ///     The name of the csv file which the provided data is written to (without path).
        /// </summary>
        public const string FileName = "activitycategories.csv";

        /// <summary>
        ///     The name of the identity column - ActivityCategoryId.
        /// </summary>
        public const string IdentityColumnName = "ActivityCategoryId";

        #endregion

        #region Overridden methods

        /// <summary>
        /// Initializes the column value functions.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
        {
            // Each pair is a column name and the function that gives that column's value for one
            // category. The names and their order match the columns described in GetMetaData, so
            // changing one list without the other makes the description disagree with the written
            // file. Category is written with format "D", which gives the enum's numeric value,
            // such as "2", rather than its member name.
            return
              new[]
                {
                  Tuple.Create<string, Func<ts_DataActivityType, object>>(
                    IdentityColumnName, activityCategory => activityCategory.ActivityTypeId),
                  Tuple.Create<string, Func<ts_DataActivityType, object>>("Type", activityCategory => activityCategory.Category.ToString("D")),
                  Tuple.Create<string, Func<ts_DataActivityType, object>>("Name", activityCategory => activityCategory.Name.ConvertLineBreaks()),
                  Tuple.Create<string, Func<ts_DataActivityType, object>>("PublishName", activityCategory => activityCategory.PrintName.ConvertLineBreaks()),
                  Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate())
                };
        }

        #endregion

        #region ICsvMetaDataProvider Members

        /// <summary>
        ///     Gets the meta data of the file name.
        /// </summary>
        /// <param name="cultures">The cultures to be localized.</param>
        /// <returns>
        ///     The meta data.
        /// </returns>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat refers to the "Name" column, so renaming that column also requires
            // changing this value.
            var csvFile = new CsvFile { Name = FileName, DisplayFormat = "Name", LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataActivityType_C), cultures) };
            // The identity column carries no localized names. The other columns are translated
            // into each culture passed in, and that list may be empty because it is a params
            // array.
            csvFile.Columns = new[] 
                  { 
                      new CsvColumn {Name = IdentityColumnName, DataType = CsvDataType.Int},
                      new CsvColumn {Name = "Type", DataType = CsvDataType.CreateEnumDataType<ts_Category>(cultures), LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.Category, cultures)},
                      new CsvColumn {Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.Name, cultures)},
                      new CsvColumn {Name = "PublishName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityType>(a => a.PrintName, cultures)},
                      ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                  };
            return csvFile;
        }

        #endregion
    }
}
