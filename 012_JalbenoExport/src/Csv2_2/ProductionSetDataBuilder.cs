/*
 * Exports production sets, read from ts_DataProductionSet, to ProjectsFestivals.csv and describes
 * that file. Each set is written under project-festival names, so the ProductionSetId goes out as
 * ProjectFestivalId. InitializeFunctions supplies the five column names with their cell functions,
 * and GetMetaData declares the same columns with data types and localized captions.
 * ProductionSetItemDataBuilder points its relation at this file through FileName and
 * IdentityColumnName, so these two constants decide how item rows link back to a set.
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
	public class ProductionSetDataBuilder : CsvDataBuilder<ts_DataProductionSet>, ICsvMetaDataProvider
	{
		/// <summary>
		/// Item rows reach this file through this constant, so a change here carries over to their
		/// relation. The name is mixed case, unlike the lower-case names of the field files.
		/// </summary>
		public const string FileName = "ProjectsFestivals.csv";
		public const string IdentityColumnName = "ProjectFestivalId"; 

		protected override Tuple<string, Func<ts_DataProductionSet, object>>[] InitializeFunctions()
		{
			// StartDate and EndDate are returned as the stored values, and only LastModified goes
			// through ExportHelper.GetInvariantLongDateTime. The metadata declares the two dates
			// as DateTime columns.
			return new Tuple<string, Func<ts_DataProductionSet, object>>[]
				       {
					       new Tuple<string, Func<ts_DataProductionSet, object>>(IdentityColumnName, (data) => data.ProductionSetId),
					       new Tuple<string, Func<ts_DataProductionSet, object>>("Name", (data) => data.Name),
					       new Tuple<string, Func<ts_DataProductionSet, object>>("StartDate", (data) => data.StartDate),
					       new Tuple<string, Func<ts_DataProductionSet, object>>("EndDate", (data) => data.EndDate),
					       new Tuple<string, Func<ts_DataProductionSet, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDateTime(data.LastModified))
					   };
		}
		

		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
			// The file's localized names come from the type ts_DataProductionSet_C, not from a
			// property. DisplayFormat shows a set by its Name column.
			var metaData = new Framework.Csv.MetaData.CsvFile
				               {
					               Name = FileName,
								   DisplayFormat = "[Name]",
					               LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataProductionSet_C), cultures),
					               Columns = new[]{
					                                                new CsvColumn{
					                                                                 // The identity column takes its captions from
					                                                                 // ProductionSetId, even though its header is
					                                                                 // ProjectFestivalId.
					                                                                 Name = IdentityColumnName, DataType = CsvDataType.Int, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(a=>a.ProductionSetId, cultures)
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "Name", DataType = CsvDataType.String, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(a=>a.Name, cultures),
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "StartDate", DataType = CsvDataType.DateTime, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(a=>a.StartDate, cultures),
					                                                             },
					                                                new CsvColumn{
					                                                                 Name = "EndDate", DataType = CsvDataType.DateTime, 
					                                                                 LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(a=>a.EndDate, cultures),
					                                                             },
																	ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
					                                            }
				               };

			return metaData;
		}
	}
}
