/*
 * Exports subscription types as subscriptions.csv and describes its columns. InitializeFunctions
 * pairs each column name with a function over one ts_DataSubscriptionType. GetMetaData lists the
 * identity, ShortName and Name columns in that same order, followed by the column from
 * ExportHelper.CreateLastModifiedOnCsvColumn.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Builds the subscriptions.csv.
    /// </summary>
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the file.
        /// </summary>
        public const string FileName = "subscriptions.csv";

        /// <summary>
        /// The name of the identity column.
        /// </summary>
        public const string IdentityColumnName = "SubscriptionId";
        
        /// <inheritdoc />
        protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
        {
            // The names are swapped relative to the source: the ShortName column takes the Name
            // property and the Name column takes LongName, and both pass through
            // ConvertLineBreaks. LastModified is read through a cast to ts_DataClass, so the
            // member declared on that class supplies the date.
            return new[]
            {
                new Tuple<string, Func<ts_DataSubscriptionType, object>>(IdentityColumnName,
                    data => data.SubscriptionTypeId),
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("ShortName",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("Name",
                    data => ExportHelper.ConvertLineBreaks(data.LongName)),
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(((ts_DataClass)data).LastModified)),
            };
        }

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat refers to the Name column, which holds LongName. The ShortName and
            // Name captions come from the Name and LongName properties respectively, and the file
            // caption comes from ts_DataSubscriptionType_C.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscriptionType_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // The key column is typed Int, has no localized captions and carries
                        // SubscriptionTypeId.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "ShortName",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.Name,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.LongName,
                                cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
