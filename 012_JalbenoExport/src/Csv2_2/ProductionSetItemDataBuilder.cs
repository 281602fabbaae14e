/*
 * Exports the membership of productions in production sets to ProjectFestivalItems.csv, one row
 * per ts_DataProductionSetItem. Each row carries its own id, the set id and the production id, so
 * the file links rows of ProjectsFestivals.csv to rows of productions.csv. InitializeFunctions
 * gives the four column names with their cell functions. GetMetaData declares the same columns
 * with their types, captions and those two relations.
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
	public class ProductionSetItemDataBuilder : CsvDataBuilder<ts_DataProductionSetItem>, ICsvMetaDataProvider
	{
		public const string FileName = "ProjectFestivalItems.csv";
		public const string IdentityColumnName = "ProjectFestivalItemId"; 

		protected override Tuple<string, Func<ts_DataProductionSetItem, object>>[] InitializeFunctions()
		{
			// ProjectFestivalId is filled from ProductionSetId, the same value that
			// ProductionSetDataBuilder writes under its identity column; this is what lets the
			// declared relation match rows.
			return new Tuple<string, Func<ts_DataProductionSetItem, object>>[]
				       {
					       new Tuple<string, Func<ts_DataProductionSetItem, object>>(IdentityColumnName , (data) => data.ProductionSetItemId),
					       new Tuple<string, Func<ts_DataProductionSetItem, object>>("ProjectFestivalId", (data) => data.ProductionSetId),
					       new Tuple<string, Func<ts_DataProductionSetItem, object>>("ProductionId", (data) => data.ProductionId),
					       new Tuple<string, Func<ts_DataProductionSetItem, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDateTime(data.LastModified))
					   };
		}
		

		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
			// Captions for the file come from ts_DataProductionSetItem_C. The column captions are
			// taken from ProductionSetItemExportModel rather than from the record type that
			// supplies the values.
			var metaData = new Framework.Csv.MetaData.CsvFile
				               {
					               Name = FileName,
					               LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataProductionSetItem_C), cultures),
					               Columns = new[]{
					                                                new CsvColumn{
					                                                                 // The relation to the set file uses
					                                                                 // ProductionSetDataBuilder's constants, so renaming
					                                                                 // that file or its id column carries over here. The
					                                                                 // productions relation is written with literals.
					                                                                 Name = IdentityColumnName, DataType = CsvDataType.Int, 
																					 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(a=>a.ProductionSetItemId, cultures)
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "ProjectFestivalId", DataType = CsvDataType.Int, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(a=>a.ProductionSetId, cultures),
																					 Relations = new []{
																						 new CsvRelation{CsvFile = ProductionSetDataBuilder.FileName, Column = ProductionSetDataBuilder.IdentityColumnName}
																					 }

					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "ProductionId", DataType = CsvDataType.Int, 	
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(a=>a.ProductionId, cultures),
																					 Relations = new []{
																						 new CsvRelation{CsvFile = "productions.csv", Column = "ProductionId"}
																					 }
					                                                             },
																	ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
					                                            }
				               };

			return metaData;
		}
	}
}
