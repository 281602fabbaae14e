/*
 * Exports the links between activities and season subscriptions as activitysubscriptions.csv, one
 * row per record holding the two ids and a last modified date. GetMetaData describes those three
 * columns and marks both id columns as references into activities.csv and seasonsubscriptions.csv.
 */
namespace Jalbeno.Export.Csv2_0
{
    using System;
    using System.Globalization;

    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;
    
    public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>, ICsvMetaDataProvider
    {
        #region Constant declarations
        
        public const string FileName = "activitysubscriptions.csv";

        #endregion

        /// <summary>
        /// The SeasonSubscriptionId column is filled from the record's SubscriptionId property, so
        /// the exported header differs from the property name.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
                Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
                Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
            };
        }

        /// <summary>
        /// Column names here repeat the literals used in InitializeFunctions, so a rename touches
        /// both methods.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized name is derived from the SubscriptionActivityId property, which
            // is not among the exported columns.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.SubscriptionActivityId, cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // Both relations in this file give only the target file and column, with
                        // no DisplayFormat.
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.ActivityId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                CsvFile = "activities.csv",
                                Column = "ActivityId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "SeasonSubscriptionId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.SubscriptionId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // The target column is named SeasonSubscriptionId. That matches
                                // this file's header rather than the SubscriptionId property the
                                // value is read from.
                                CsvFile = "seasonsubscriptions.csv",
                                Column = "SeasonSubscriptionId"
                            }
                        }
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                },
            };
        }
    }
}
