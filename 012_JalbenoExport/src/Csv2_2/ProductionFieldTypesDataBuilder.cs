/*
 * Writes the catalogue of production field types to productionfieldtypes.csv and describes that
 * file for readers of the export. InitializeFunctions pairs each of six column names with the
 * function that reads its cell from a ts_DataProductionFieldTypes record. GetMetaData lists the
 * same six columns with their types and localized captions. Rows of productionfielddata.csv refer
 * to these rows through ProductionFieldTypeId, so this file supplies the name, code and data type
 * that belong to each of those values.
 */
using System;


using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;
using System.Globalization;

namespace Jalbeno.Export.Csv2_2
{
	public class ProductionFieldTypesDataBuilder : CsvDataBuilder<ts_DataProductionFieldTypes>, ICsvMetaDataProvider
	{
		public const string FileName = "productionfieldtypes.csv"; 
		/// <summary>
		/// Used by both the extractor list and the metadata, so the identity header is spelled only
		/// once here. ProductionFieldDataBuilder's relation still names this column with its own
		/// literal, so a rename here has to be repeated there.
		/// </summary>
		public const string IdentityColumnName = "ProductionFieldTypeId";

		protected override Tuple<string, Func<ts_DataProductionFieldTypes, object>>[] InitializeFunctions()
		{
			// DataType is mapped through ExportHelper.GetProductionFieldTypeExportDataType rather
			// than written as stored. Note is passed through ExportHelper.ConvertLineBreaks before
			// export, and LastModified goes through ExportHelper.GetInvariantLongDateTime.
			return new Tuple<string, Func<ts_DataProductionFieldTypes, object>>[]
				       {
					       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>(IdentityColumnName, (pft) => pft.ProductionFieldTypeId),
					       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Name", (pft) => pft.Name),
					       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Code", (pft) => pft.Code),
					       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("DataType", (pft)=> ExportHelper.GetProductionFieldTypeExportDataType(pft.DataType)),
					       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Note", (pft) => ExportHelper.ConvertLineBreaks(pft.Note)),
					       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("LastModifiedOn", (pft) => ExportHelper.GetInvariantLongDateTime(pft.LastModified))
				       };
		}


		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
			// DisplayFormat refers to the Name and Code columns by their bracketed header names,
			// so renaming either column also means changing this string. The file's localized
			// names are built from the ProductionFieldTypeId property.
			var metaData = new Framework.Csv.MetaData.CsvFile
				               {
					               Name = FileName,
								   DisplayFormat = "[Name] ([Code])",
					               LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(s => s.ProductionFieldTypeId, cultures),
					               Columns = new[]{
					                                                new CsvColumn{
					                                                                 // The identity column is the only one here without
					                                                                 // LocalizedNames. DataType is declared as a String
					                                                                 // column, which matches the mapped export value
					                                                                 // rather than the stored field.
					                                                                 Name = IdentityColumnName, DataType = CsvDataType.Int, 
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "Name", DataType = CsvDataType.String, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a=>a.Name, cultures),
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "Code", DataType = CsvDataType.String, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a=>a.Code, cultures),
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "DataType", DataType = CsvDataType.String, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a=>a.DataType, cultures),
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "Note", DataType = CsvDataType.String, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a=>a.Note, cultures),
					                                                             },
																	ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
					                                            }
				               };

			return metaData;
		}
	}
}
