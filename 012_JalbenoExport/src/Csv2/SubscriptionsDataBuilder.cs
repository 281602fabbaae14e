/*
 * Exports subscription types as rows of subscriptions.csv and describes that file's columns in
 * GetMetaData. Both lists use the same four column names, with SubscriptionId as the key and
 * LastModifiedOn taken from LastModified.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2
{
	public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>, ICsvMetaDataProvider
	{
		public const string FileName = "subscriptions.csv";
		public const string IdentityColumnName = "SubscriptionId";

		protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
		{
			// The Name column carries LongName and ShortName carries Name, so the CSV names do not
			// follow the property names. Both text columns pass through ConvertLineBreaks.
			return new Tuple<string, Func<ts_DataSubscriptionType, object>>[] {
				new Tuple<string,Func<ts_DataSubscriptionType,object>>(IdentityColumnName, data => data.SubscriptionTypeId),
				new Tuple<string,Func<ts_DataSubscriptionType,object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
				new Tuple<string,Func<ts_DataSubscriptionType,object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
				new Tuple<string,Func<ts_DataSubscriptionType,object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified))
			};
		}

		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
            // The column list names ShortName before Name, the reverse of the row functions'
            // order. Each column's labels still come from the property that the row function reads
            // for it.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscriptionType_C), cultures),
                Columns = new[] {
                    new CsvColumn() {Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn() {Name = "ShortName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.Name, cultures)},
                    new CsvColumn() {Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscriptionType>(a => a.LongName, cultures)},
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
		}
	}
}
