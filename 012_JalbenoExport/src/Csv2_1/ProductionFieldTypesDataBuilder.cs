/*
 * Describes the CSV export of production field types, the lookup file that productionfielddata.csv
 * links to through ProductionFieldTypeId. InitializeFunctions turns each
 * ts_DataProductionFieldTypes record into six column values, and GetMetaData declares the same six
 * columns with their types and localized headers. FileName and IdentityColumnName are public
 * constants, while the field data builder repeats both as its own string literals.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;


namespace Jalbeno.Export.Csv2_1;

public class ProductionFieldTypesDataBuilder
	: CsvDataBuilder<ts_DataProductionFieldTypes>, ICsvMetaDataProvider
{

	public const string FileName = "productionfieldtypes.csv";

	public const string IdentityColumnName = "ProductionFieldTypeId";


	/// <summary>
	/// DataType is not written as stored but mapped through GetProductionFieldTypeExportDataType.
	/// Note passes through ConvertLineBreaks before export. The metadata declares both columns as
	/// String.
	/// </summary>
	protected override Tuple<string, Func<ts_DataProductionFieldTypes, object>>[] InitializeFunctions() {

		return new[] {
			new Tuple<string, Func<ts_DataProductionFieldTypes, object>>(IdentityColumnName,
				pft => pft.ProductionFieldTypeId),
			new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Name", pft => pft.Name),
			new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Code", pft => pft.Code),
			new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("DataType",
				pft => ExportHelper.GetProductionFieldTypeExportDataType(pft.DataType)),
			new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Note",
				pft => ExportHelper.ConvertLineBreaks(pft.Note)),
			new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("LastModifiedOn",
				pft => ExportHelper.GetInvariantLongDate(pft.LastModified))
		};
	}


	public CsvFile GetMetaData(params CultureInfo[] cultures) {

		// The bracketed parts of DisplayFormat name the Name and Code columns, so renaming either
		// column means changing this format as well.
		var file = new CsvFile {
			Name = ProductionFieldTypesDataBuilder.FileName,
			DisplayFormat = "[Name] ([Code])",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
				s => s.ProductionFieldTypeId, cultures)
		};

		file.Columns = new CsvColumn[] {
			new CsvColumn {
				// The identity column gets no LocalizedNames, unlike the other columns declared
				// inline in this list.
				Name = ProductionFieldTypesDataBuilder.IdentityColumnName,
				DataType = CsvDataType.Int
			},
			new CsvColumn {
				Name = "Name",
				DataType = CsvDataType.String,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
					a => a.Name, cultures)
			},
			new CsvColumn {
				Name = "Code",
				DataType = CsvDataType.String,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
					a => a.Code, cultures)
			},
			new CsvColumn {
				Name = "DataType",
				DataType = CsvDataType.String,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
					a => a.DataType, cultures)
			},
			new CsvColumn {
				Name = "Note",
				DataType = CsvDataType.String,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
					a => a.Note, cultures)
			},
			ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
		};

		return file;
	}
}
