/*
 * Produces productionfieldtypes.csv, the lookup that productionfielddata.csv references through
 * ProductionFieldTypeId. InitializeFunctions supplies six name and accessor pairs for each
 * ts_DataProductionFieldTypes row. GetMetaData describes the same six columns in the same order,
 * with their types and per-culture labels. FileName and IdentityColumnName are public constants so
 * that ProductionFieldDataBuilder can aim its relation at this file without repeating the strings;
 * changing either value moves that relation too. DisplayFormat tells metadata consumers how to
 * show a row by naming the Name and Code columns.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
	/// <summary>
	/// Exports production field types as back office csv file version 2_0
	/// </summary>
	public class ProductionFieldTypesDataBuilder : CsvDataBuilder<ts_DataProductionFieldTypes>, ICsvMetaDataProvider
	{
		#region
		/// <summary>
		/// ProductionFieldDataBuilder reads this constant as the target file of its
		/// ProductionFieldTypeId relation.
		/// </summary>
		public const string FileName = "productionfieldtypes.csv";
		/// <summary>
		/// This constant serves both as the first header written here and as the target column of
		/// the relation in ProductionFieldDataBuilder, so the header and the referenced key cannot
		/// drift apart.
		/// </summary>
		public const string IdentityColumnName = "ProductionFieldTypeId";
		#endregion

		/// <summary>
		/// Creates the columns of csv file. Each column has: name, expression.
		/// </summary>
		protected override Tuple<string, Func<ts_DataProductionFieldTypes, object>>[] InitializeFunctions()
		{
			// Two values are transformed before export. DataType is mapped through
			// GetProductionFieldTypeExportDataType, and Note is passed through ConvertLineBreaks;
			// Note is the only column here that gets line-break handling. Name and Code are
			// written as stored, and LastModifiedOn goes through GetInvariantLongDate.
			return new[]
                   {
                       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>(IdentityColumnName
                                                                                    , pft => pft.ProductionFieldTypeId),
                       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Name", pft => pft.Name),
                       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Code"
                                                                                    , pft => pft.Code),
                       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("DataType",
                                                                                    pft =>
                                                                                    ExportHelper.
                                                                                        GetProductionFieldTypeExportDataType
                                                                                        (pft.DataType)),

					   new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("Note", pft => ExportHelper.ConvertLineBreaks(pft.Note)),
                       new Tuple<string, Func<ts_DataProductionFieldTypes, object>>("LastModifiedOn",
                                                                                    pft =>
                                                                                    ExportHelper.
                                                                                        GetInvariantLongDate(
                                                                                            pft.LastModified))
                   };
		}


		/// <summary>
		/// The identity column is the only one built without LocalizedNames, so its description
		/// carries just its name and its Int type.
		/// </summary>
		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
			// DisplayFormat names the Name and Code columns in brackets, so renaming either column
			// in both lists also requires updating this string. The file-level labels come from
			// the ProductionFieldTypeId property. The DataType column is declared String in the
			// metadata.
			return new CsvFile
			       {
			           Name = FileName,
					   DisplayFormat = "[Name] ([Code])",
					   LocalizedNames =
						   ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
							   s => s.ProductionFieldTypeId, cultures),
						Columns = new[]
                                 {
                                     new CsvColumn {Name = IdentityColumnName, DataType = CsvDataType.Int},
                                     new CsvColumn
                                     {
                                         Name = "Name",
                                         DataType = CsvDataType.String,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>
                                             (a => a.Name, cultures),
                                     },
                                     new CsvColumn
                                     {
                                         Name = "Code",
                                         DataType = CsvDataType.String,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>
                                             (a => a.Code, cultures),
                                     },
                                     
                                     new CsvColumn
                                     {
                                         Name = "DataType",
                                         DataType = CsvDataType.String,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
                                                 a => a.DataType, cultures)
                                     },

									 new CsvColumn
                                     {
                                         Name = "Note",
                                         DataType = CsvDataType.String,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(
                                                 a => a.Note, cultures)
                                     },

                                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                 }
			       };
		}

	}
}
