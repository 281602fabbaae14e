/*
 * Describes the CSV export of production set items, each row joining a production set to a
 * production. Every ts_DataProductionSetItem becomes an identity, the set id written as
 * ProjectFestivalId, the production id and a last-modified date. GetMetaData declares those four
 * columns and points the two foreign keys at ProjectsFestivals.csv and productions.csv.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;


namespace Jalbeno.Export.Csv2_1;

public class ProductionSetItemDataBuilder
	: CsvDataBuilder<ts_DataProductionSetItem>, ICsvMetaDataProvider
{
	
	
	public const string FileName = "ProjectFestivalItems.csv";



	public const string IdentityColumnName = "ProjectFestivalItemId";
	
	
	/// <summary>
	/// The set id is read from ProductionSetId but exported under the column name
	/// ProjectFestivalId. That name is the identity column of ProjectsFestivals.csv, and the
	/// relation in GetMetaData depends on it.
	/// </summary>
	protected override Tuple<string, Func<ts_DataProductionSetItem, object>>[] InitializeFunctions() {
		
		// LastModifiedOn is taken from LastModifiedValue and written by GetInvariantLongDate.
		return new[] {
			new Tuple<string, Func<ts_DataProductionSetItem, object>>(IdentityColumnName,
				data => data.ProductionSetItemId),
			
			new Tuple<string, Func<ts_DataProductionSetItem, object>>("ProjectFestivalId",
				data => data.ProductionSetId),
			
			new Tuple<string, Func<ts_DataProductionSetItem, object>>("ProductionId",
				data => data.ProductionId),
			
			new Tuple<string, Func<ts_DataProductionSetItem, object>>("LastModifiedOn",
				data => ExportHelper.GetInvariantLongDate(data.LastModifiedValue)),
		};
	}
	
	
	public CsvFile GetMetaData(params CultureInfo[] cultures) {
		
		// The file name is localized from the ts_DataProductionSetItem_C type. The column headers
		// below come from properties of ProductionSetItemExportModel rather than from the exported
		// record type, so renaming a property there changes these headers.
		var file = new CsvFile {
			Name = ProductionSetItemDataBuilder.FileName,
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(
				typeof(ts_DataProductionSetItem_C),
				cultures)
		};

		file.Columns = new CsvColumn[] {
			new CsvColumn {
				Name = ProductionSetItemDataBuilder.IdentityColumnName,
				DataType = CsvDataType.Int,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(
					a => a.ProductionSetItemId, cultures)
			},
			
			new CsvColumn {
				Name = "ProjectFestivalId",
				DataType = CsvDataType.Int,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(
					a => a.ProductionSetId, cultures),
				Relations = new[] {
					new CsvRelation {
						// These literals equal ProductionSetDataBuilder.FileName and
						// IdentityColumnName without referencing those constants, so a rename
						// there must be repeated here.
						CsvFile = "ProjectsFestivals.csv",
						Column = "ProjectFestivalId"
					}
				}
			},
			
			new CsvColumn {
				Name = "ProductionId",
				DataType = CsvDataType.Int,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(
					a => a.ProductionId, cultures),
				Relations = new[] {
					new CsvRelation {
						CsvFile = "productions.csv",
						Column = "ProductionId"
					}
				}
			},

			ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
		};
		
		return file;
	}
}
