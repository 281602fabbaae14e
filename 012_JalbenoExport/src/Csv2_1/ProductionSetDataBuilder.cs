/*
 * Describes the CSV export of production sets under the ProjectsFestivals file and column names.
 * InitializeFunctions reads five values from each ts_DataProductionSet record, and GetMetaData
 * declares the matching columns. ProjectFestivalItems.csv refers back to this file and its
 * identity column through literal strings, so FileName and IdentityColumnName are tied to that
 * builder's relation.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;


namespace Jalbeno.Export.Csv2_1;

public class ProductionSetDataBuilder
	: CsvDataBuilder<ts_DataProductionSet>, ICsvMetaDataProvider
{
	
	
	public const string FileName = "ProjectsFestivals.csv";
	
	
	public const string IdentityColumnName = "ProjectFestivalId";
	
	
	/// <summary>
	/// StartDate, EndDate and LastModifiedOn return the record's values as stored. They skip the
	/// GetInvariantLongDate conversion that the other builders apply to LastModifiedOn, so their
	/// text depends on how the CSV base class writes such objects.
	/// </summary>
	protected override Tuple<string, Func<ts_DataProductionSet, object>>[] InitializeFunctions() {
		
		return new[] {
			new Tuple<string, Func<ts_DataProductionSet, object>>(
				IdentityColumnName, data => data.ProductionSetId),
			
			new Tuple<string, Func<ts_DataProductionSet, object>>(
				"Name", data => data.Name),
			
			new Tuple<string, Func<ts_DataProductionSet, object>>(
				"StartDate", data => data.StartDate),
			
			new Tuple<string, Func<ts_DataProductionSet, object>>(
				"EndDate", data => data.EndDate),
			
			new Tuple<string, Func<ts_DataProductionSet, object>>(
				"LastModifiedOn", data => data.LastModified),
		};
	}
	
	
	public CsvFile GetMetaData(params CultureInfo[] cultures) {

		// The file's localized names come from the ts_DataProductionSet_C type, while the columns
		// take theirs from properties of ts_DataProductionSet. DisplayFormat labels a row by its
		// Name column.
		var file = new CsvFile {
			Name = ProductionSetDataBuilder.FileName,
			DisplayFormat = "[Name]",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataProductionSet_C),
				cultures)
		};
		
		file.Columns = new CsvColumn[] {
			new CsvColumn {
				Name = ProductionSetDataBuilder.IdentityColumnName,
				DataType = CsvDataType.Int,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
					a => a.ProductionSetId, cultures)
			},
			
			new CsvColumn {
				Name = "Name",
				DataType = CsvDataType.String,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
					a => a.Name, cultures)
			},
			
			new CsvColumn {
				Name = "StartDate",
				DataType = CsvDataType.DateTime,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
					a => a.StartDate, cultures)
			},
			
			new CsvColumn {
				Name = "EndDate",
				DataType = CsvDataType.DateTime,
				LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
					a => a.EndDate, cultures)
			},
			
			ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
		};
		
		return file;
	}
}
