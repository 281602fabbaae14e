/*
 * Describes how sale-state records are written to salestates.csv and how that file is described to
 * consumers. InitializeFunctions yields the ordered column list, where each entry pairs a column
 * name with a function that reads one value from a record. GetMetaData builds a parallel
 * description of the same five columns, with data types and per-culture display names. Column
 * names and order agree between the two methods, so adding, renaming or reordering a column means
 * editing both.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2;

public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>, ICsvMetaDataProvider
{
	/// <summary>
	/// Same text as the Name set in GetMetaData; the two are separate literals and have to stay
	/// equal.
	/// </summary>
	public const string FileName = "salestates.csv";

	public const string IdentityColumnName = "SaleStateId";

	protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
	{
		// Text fields go through ConvertLineBreaks, and the InvariantName column is filled from
		// EnglishName, not from Name.
		return new Tuple<string, Func<ts_DataSaleState, object>>[5]
		{
			Tuple.Create(IdentityColumnName, (Func<ts_DataSaleState, object>)((ts_DataSaleState saleState) => saleState.SaleStateId)),
			Tuple.Create("ShortName", (Func<ts_DataSaleState, object>)((ts_DataSaleState saleState) => ExportHelper.ConvertLineBreaks(saleState.ShortName))),
			Tuple.Create("Name", (Func<ts_DataSaleState, object>)((ts_DataSaleState saleState) => ExportHelper.ConvertLineBreaks(saleState.Name))),
			Tuple.Create("InvariantName", (Func<ts_DataSaleState, object>)((ts_DataSaleState saleState) => ExportHelper.ConvertLineBreaks(saleState.EnglishName))),
			Tuple.Create("LastModifiedOn", (Func<ts_DataSaleState, object>)((ts_DataSaleState data) => ExportHelper.GetInvariantLongDateTime(data.LastModified)))
		};
	}

	public CsvFile GetMetaData(params CultureInfo[] cultures)
	{
		return new CsvFile
		{
			Name = "salestates.csv",
			DisplayFormat = "[Name]",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSaleState_C), cultures),
			Columns = new CsvColumn[5]
			{
				new CsvColumn
				{
					// The identity column gets no localized names, only its name and the Int type.
					Name = "SaleStateId",
					DataType = CsvDataType.Int
				},
				new CsvColumn
				{
					Name = "ShortName",
					DataType = CsvDataType.String,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSaleState, object>>)((ts_DataSaleState a) => a.ShortName), cultures)
				},
				new CsvColumn
				{
					Name = "Name",
					DataType = CsvDataType.String,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSaleState, object>>)((ts_DataSaleState a) => a.Name), cultures)
				},
				new CsvColumn
				{
					Name = "InvariantName",
					DataType = CsvDataType.String,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSaleState, object>>)((ts_DataSaleState a) => a.EnglishName), cultures)
				},
				ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
			}
		};
	}
}
