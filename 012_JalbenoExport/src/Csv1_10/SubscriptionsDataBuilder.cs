/*
 * Turns subscription-type records into rows of subscriptions.csv and describes that file for the
 * requested cultures. InitializeFunctions gives each column's name and a value extractor.
 * GetMetaData gives the same five columns in the same order, with types and localized captions.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// Records are ts_DataSubscriptionType objects, but the exported file and its identity column
    /// use the word Subscription.
    /// </summary>
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Used as the CsvFile name in GetMetaData, so changing it renames the file the metadata
        /// describes.
        /// </summary>
        public const string FileName = "subscriptions.csv";
        /// <summary>
        /// The data side fills this column from SubscriptionTypeId, and the metadata side types it
        /// as Int.
        /// </summary>
        public const string IdentityColumnName = "SubscriptionId";

        #region CsvDataBuilder

        /// <summary>
        /// Property names and column names cross over here. The ShortName column is filled from
        /// Name, and the Name column from LongName. For a record whose Name is short and whose
        /// LongName is long, the short text lands under ShortName.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSubscriptionType, Object>>[] InitializeFunctions()
        {
            // Only the two text columns go through ConvertLineBreaks. The id is boxed as it is,
            // and the last-modified pair goes through the same ExportHelper calls as the other
            // builders.
            return new Tuple<string, Func<ts_DataSubscriptionType, Object>>[]
                {
                    new Tuple<string, Func<ts_DataSubscriptionType, Object>>(IdentityColumnName, data => data.SubscriptionTypeId),
                    new Tuple<string, Func<ts_DataSubscriptionType, Object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataSubscriptionType, Object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
                    new Tuple<string, Func<ts_DataSubscriptionType, Object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ts_DataSubscriptionType, Object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }

        #endregion

        /// <summary>
        /// The captions below follow the same crossed mapping, with ShortName taken from Name and
        /// Name from LongName. DisplayFormat "Name" therefore points at the column that holds
        /// LongName.
        /// </summary>
        public CsvFile GetMetaData (params CultureInfo[] cultures)
        {
            var metaData = new CsvFile
                            {
                                Name = FileName,
                                DisplayFormat = "Name",
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscriptionType_C), cultures),
                                Columns = new[]
                                        {
                                            new CsvColumn
                                                {
                                                    // The identity column carries no LocalizedNames. The
                                                    // remaining columns take theirs from
                                                    // ts_DataSubscriptionType, while the file caption
                                                    // comes from ts_DataSubscriptionType_C.
                                                    Name = IdentityColumnName,
                                                    DataType = CsvDataType.Int
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "ShortName",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.Name, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Name",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.LongName, cultures)
                                                },
                                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                                        }
                            };
            // Each call returns a new CsvFile built for the cultures passed in.
            return metaData;
        }
    }
}
