/*
 * Writes main genre records out as branches.csv, one row per record with an ID, a name and
 * last-modified data, and supplies the metadata that describes those columns. The identity column
 * name is a public constant, used both by the extractor list and by the metadata, so the key
 * header is spelled only once.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
	public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>, ICsvMetaDataProvider
	{
		public const string FileName = "branches.csv";
		public const string IdentityColumnName = "BranchId";

		protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions() => new[] {
			new Tuple<string, Func<ts_DataMainGenre, object>>(IdentityColumnName, data => data.MainGenreId),
			new Tuple<string, Func<ts_DataMainGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
			new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
			new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
		};

		public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures) => new CsvFile {
			Name = FileName,
			DisplayFormat = "Name",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataMainGenre_C), cultures),
			Columns = [
					new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
					new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataMainGenre a) => a.Name, cultures) },
					ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
					ExportHelper.CreateLastModifiedByCsvColumn(cultures),
			],
		};
	}
}
