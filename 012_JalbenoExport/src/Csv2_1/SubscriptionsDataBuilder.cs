/*
 * Turns subscription type records into rows of subscriptions.csv and describes that file's
 * columns. InitializeFunctions supplies a value lambda per column, and GetMetaData declares the
 * same four columns in the same order, with types and localized captions.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;

namespace Jalbeno.Export.Csv2_1
{
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>, ICsvMetaDataProvider
    {
        public const string FileName = "subscriptions.csv";
        public const string IdentityColumnName = "SubscriptionId";

        protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
        {
            // The names are swapped: the record's Name fills the ShortName column and LongName
            // fills the Name column. Both pass through ConvertLineBreaks, and the date uses
            // LastModified.
            return new[]
                   {
                       new Tuple<string, Func<ts_DataSubscriptionType, object>>(IdentityColumnName, data => data.SubscriptionTypeId),
                       new Tuple<string, Func<ts_DataSubscriptionType, object>>("ShortName", data => data.Name.ConvertLineBreaks()),
                       new Tuple<string, Func<ts_DataSubscriptionType, object>>("Name", data => data.LongName.ConvertLineBreaks()),
                       new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate())
                   };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Entity
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscriptionType_C), cultures)
            };

            // Columns
            csvFile.Columns = new[]
                                  {
                                      new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                      new CsvColumn { Name = "ShortName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataSubscriptionType a) => a.Name, cultures) },
                                      new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataSubscriptionType a) => a.LongName, cultures) },
                                      ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                  };

            // DisplayFormat "Name" therefore points at the column holding LongName. The captions
            // follow the same swap, with ShortName's taken from the Name property and Name's from
            // LongName.
            return csvFile;
        }
    }
}
