/*
 * Describes the CSV export of production field values. InitializeFunctions turns each
 * ts_DataProductionFieldData record into four named values. GetMetaData declares the same four
 * columns with their types and localized headers, and links them to the productions and field
 * types files. Both methods spell the column names separately, so a rename has to be made in each.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;


namespace Jalbeno.Export.Csv2_1;

public class ProductionFieldDataBuilder
	: CsvDataBuilder<ts_DataProductionFieldData>, ICsvMetaDataProvider
{
	
	
	public const string FileName = "productionfielddata.csv";
	
	
	/// <summary>
	/// Each tuple pairs a column name with the function that reads its value from one record. Value
	/// is produced by ExportHelper.GetProductionFieldDataExportValue from the whole record rather
	/// than from one property. LastModifiedOn is written through GetInvariantLongDate.
	/// </summary>
	protected override Tuple<string, Func<ts_DataProductionFieldData, object>>[] InitializeFunctions() {
		
		return new[] {
			new Tuple<string, Func<ts_DataProductionFieldData, object>>("ProductionId",
				pfd => pfd.ProductionId),
			new Tuple<string, Func<ts_DataProductionFieldData, object>>("ProductionFieldTypeId",
				pfd => pfd.ProductionFieldTypeId),
			new Tuple<string, Func<ts_DataProductionFieldData, object>>("Value",
				ExportHelper.GetProductionFieldDataExportValue),
			
			new Tuple<string, Func<ts_DataProductionFieldData, object>>("LastModifiedOn",
				pfd => ExportHelper.GetInvariantLongDate(pfd.LastModified))
		};
	}
	
	
	public CsvFile GetMetaData(params CultureInfo[] cultures) {
		
		// The file's localized names come from the ProductionFieldDataId property, even though no
		// column of that name is exported.
		var file = new CsvFile {
			Name = ProductionFieldDataBuilder.FileName,
			LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(
				s => s.ProductionFieldDataId, cultures)
		};
		
		file.Columns = new[] {
			new CsvColumn {
				Name = "ProductionId",
				DataType = CsvDataType.Int,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(
					a => a.ProductionId, cultures),
				Relations = new[] {
					new CsvRelation {
						CsvFile = "productions.csv",
						Column = "ProductionId"
					}
				}
			},
			
			new CsvColumn {
				Name = "ProductionFieldTypeId",
				DataType = CsvDataType.Int,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(
					a => a.ProductionFieldTypeId, cultures),
				Relations = new[] {
					new CsvRelation {
						// This literal equals ProductionFieldTypesDataBuilder.FileName but does
						// not reference that constant, so a rename of the field types file has to
						// be repeated here.
						CsvFile = "productionfieldtypes.csv",
						Column = "ProductionFieldTypeId"
					}
				}
			},
			
			new CsvColumn {
				Name = "Value",
				DataType = CsvDataType.String,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(
					a => a.DataValue, cultures)
			},
			
			ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
		};
		
		return file;
	}
}
