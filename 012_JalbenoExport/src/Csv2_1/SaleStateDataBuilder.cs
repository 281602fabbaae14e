/*
 * Exports sale states as rows and as file metadata. InitializeFunctions pairs each column name
 * with a function that reads one value from a ts_DataSaleState. GetMetaData describes the same
 * five columns, in the same order, with data types and captions for the given cultures.
 * IdentityColumnName is shared by both lists, and the rows and their description agree only while
 * both lists change together.
 */
namespace Jalbeno.Export.Csv2_1
{
    using System;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>, ICsvMetaDataProvider
    {
        public const string FileName = "salestates.csv";
        /// <summary>
        /// Used by the first row function and the first metadata column, so both name the key
        /// column the same way.
        /// </summary>
        public const string IdentityColumnName = "SaleStateId";

        protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
        {
            // The text columns pass through ConvertLineBreaks before export. InvariantName is
            // filled from EnglishName, not from Name. LastModifiedOn is turned into a string by
            // ExportHelper.GetInvariantLongDate, while SaleStateId is passed as it is.
            return new[]
			{
				Tuple.Create<string, Func<ts_DataSaleState, object>>(IdentityColumnName, saleState => saleState.SaleStateId),
				Tuple.Create<string, Func<ts_DataSaleState, object>>("ShortName", saleState => saleState.ShortName.ConvertLineBreaks()),
				Tuple.Create<string, Func<ts_DataSaleState, object>>("Name", saleState => saleState.Name.ConvertLineBreaks()),
				Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName", saleState => saleState.EnglishName.ConvertLineBreaks()),
				Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
			};
        }

        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[Name]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSaleState_C), cultures),
                Columns = new[]
					{
						new CsvColumn
						{
							// The key column gets no localized names. The text columns take their
							// captions from the same ts_DataSaleState properties the row functions
							// read, and the file's own captions come from the type
							// ts_DataSaleState_C.
							Name = IdentityColumnName,
							DataType = CsvDataType.Int,
						},
						new CsvColumn
						{
							Name = "ShortName",
							DataType = CsvDataType.String,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.ShortName, cultures),
						},
						new CsvColumn
						{
							Name = "Name",
							DataType = CsvDataType.String,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.Name, cultures),
						},
						new CsvColumn
						{
							Name = "InvariantName",
							DataType = CsvDataType.String,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.EnglishName, cultures),
						},
						ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
					}
            };
        }
    }
}
