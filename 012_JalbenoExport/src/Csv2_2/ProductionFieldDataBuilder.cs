/*
 * Describes how production field values, one row per ts_DataProductionFieldData record, are
 * written to productionfielddata.csv and what that file's columns mean. InitializeFunctions gives
 * the column names, each paired with the function that reads its cell from a record. GetMetaData
 * describes the same four columns with their data types, localized captions and links to other
 * files. The two lists are kept by hand, so a column that is added, renamed or reordered in one
 * has to be changed in the other as well. The ProductionFieldTypeId column links to the file
 * written by ProductionFieldTypesDataBuilder.
 */
using System;


using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.Core.Export;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;
using Jalbeno.Export.Csv;
using System.Globalization;

namespace Jalbeno.Export.Csv2_2
{
	public class ProductionFieldDataBuilder : CsvDataBuilder<ts_DataProductionFieldData>, ICsvMetaDataProvider
	{
		public const string FileName = "productionfielddata.csv";

		/// <summary>
		/// Each pair joins a column header, which has to match a Name in GetMetaData, with the
		/// function that turns one record into that cell's value.
		/// </summary>
		protected override Tuple<string, Func<ts_DataProductionFieldData, object>>[] InitializeFunctions()
		{
			// The Value cell is not read from a single property:
			// ExportHelper.GetProductionFieldDataExportValue computes it from the whole record.
			// LastModified is passed through ExportHelper.GetInvariantLongDateTime rather than
			// returned as stored.
			return new Tuple<string, Func<ts_DataProductionFieldData, object>>[]
				       {
					       new Tuple<string, Func<ts_DataProductionFieldData, object>>("ProductionId", (pfd) => pfd.ProductionId),
					       new Tuple<string, Func<ts_DataProductionFieldData, object>>("ProductionFieldTypeId", (pfd) => pfd.ProductionFieldTypeId),
					       new Tuple<string, Func<ts_DataProductionFieldData, object>>("Value", ExportHelper.GetProductionFieldDataExportValue),
					       new Tuple<string, Func<ts_DataProductionFieldData, object>>("LastModifiedOn", (pfd) => ExportHelper.GetInvariantLongDateTime(pfd.LastModified))
				       };
		}


		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
			// The file's own localized names are built from the ProductionFieldDataId property,
			// while each column takes its captions from the property it mirrors. Value takes the
			// captions of DataValue, even though its cells come from the export helper.
			var metaData = new Framework.Csv.MetaData.CsvFile
				               {
					               Name = FileName,
					               LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(s => s.ProductionFieldDataId, cultures),
					               Columns = new CsvColumn[]{
					                                                new CsvColumn{
					                                                                 // ProductionId links to productions.csv, written
					                                                                 // here as a literal, while the field type link uses
					                                                                 // ProductionFieldTypesDataBuilder.FileName. Value is
					                                                                 // declared String whatever the field type of the
					                                                                 // row.
					                                                                 Name = "ProductionId", DataType = CsvDataType.Int, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(a=>a.ProductionId, cultures),
					                                                                 Relations = new CsvRelation[]{
					                                                                 	                              new CsvRelation{CsvFile = "productions.csv", Column = "ProductionId"}
					                                                                 }
					                                                             },new CsvColumn{
					                                                                                Name = "ProductionFieldTypeId", DataType = CsvDataType.Int, 
					                                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(a=>a.ProductionFieldTypeId, cultures),
					                                                                                Relations = new CsvRelation[]{
					                                                                 	                              new CsvRelation{CsvFile = ProductionFieldTypesDataBuilder.FileName, Column = "ProductionFieldTypeId"}
					                                                                 }
					                                                                            },
					                                                new CsvColumn{
					                                                                 Name = "Value", DataType = CsvDataType.String, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(a=>a.DataValue, cultures),
					                                                             },
																	ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
					                                            }
				               };

			return metaData;
		}
	}
}
