/*
 * Turns subscription types (ts_DataSubscriptionType) into rows of subscriptions.csv and describes
 * that file's columns, types and per-culture display names. InitializeFunctions and GetMetaData
 * share the FileName and IdentityColumnName constants, so both halves name the file and the key
 * column alike.
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_9
{
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>, ICsvMetaDataProvider
    {
        public const string FileName = "subscriptions.csv";
        public const string IdentityColumnName = "SubscriptionId";

        /// <summary>
        /// The short Name property fills the ShortName column, and LongName fills the column called
        /// Name; both pass through ConvertLineBreaks. Example: a type with Name "A" and LongName
        /// "Adult" gives ShortName A and Name Adult.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
        {
            return new[]
                {
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>(IdentityColumnName, data => data.SubscriptionTypeId),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat refers to the Name column, which holds LongName and not the Name
            // property. The localized names follow the same swap: ShortName takes its names from
            // the Name property, and Name takes them from LongName.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscriptionType_C), cultures),
                Columns = new[]
                        {
                            new CsvColumn
                                {
                                    Name = IdentityColumnName,
                                    DataType = CsvDataType.Int
                                },
                            new CsvColumn
                                {
                                    Name = "ShortName",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.Name, cultures),
                                },
                            new CsvColumn
                                {
                                    Name = "Name",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.LongName, cultures),
                                },
                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
										ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                        }
            };

            // Each call returns a new CsvFile built for the cultures passed in.
            return csvFile;
        }
    }
}
