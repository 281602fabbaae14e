/*
 * Exports department records to bjbdepartments.csv with an ID, a name, a sort order and
 * last-modified data. It also returns metadata describing the same five columns in the same order.
 * IdentityColumnName is shared between the extractor list and the column metadata, so the key
 * header is defined in one place.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
	public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>, ICsvMetaDataProvider
	{
		public const string FileName = "bjbdepartments.csv";
		public const string IdentityColumnName = "DepartmentId";

		protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions() => [
			Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(IdentityColumnName, data => data.DepartmentId),
			Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Name", data => data.Name),
			Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Sort", data => data.Sort),
			Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
			Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
		];

		public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures) => new CsvFile {
			Name = FileName,
			DisplayFormat = "Name",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchDepartment_C), cultures),
			Columns = [
				new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
				new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataBuehnenJahrbuchDepartment a) => a.Name, cultures) },
				new CsvColumn { Name = "Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataBuehnenJahrbuchDepartment a) => a.Sort, cultures) },
				ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
				ExportHelper.CreateLastModifiedByCsvColumn(cultures)
			]
		};
	}
}
