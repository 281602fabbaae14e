/*
 * Produces productionfielddata.csv from ts_DataProductionFieldData rows. InitializeFunctions
 * returns one name and accessor pair per column to the CsvDataBuilder base. GetMetaData separately
 * describes the same four columns with their data types, per-culture labels and links to other
 * files. Nothing ties the two lists together, so a column added, renamed or reordered in one must
 * be changed the same way in the other. ProductionFieldTypeId is linked through the public
 * constants of ProductionFieldTypesDataBuilder, while ProductionId is linked to productions.csv by
 * literal strings.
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
    /// Exports production field data as back office csv file version 2_0
    /// </summary>
    public class ProductionFieldDataBuilder : CsvDataBuilder<ts_DataProductionFieldData>, ICsvMetaDataProvider
    {
        #region
        /// <summary>
        /// GetMetaData reports this constant as the file name, and it is public so other code can
        /// refer to the file without repeating the string.
        /// </summary>
        public const string FileName = "productionfielddata.csv";
        #endregion

        /// <summary>
        /// Creates the columns of csv file. Each column has: name, expression.
        /// </summary>
        protected override Tuple<string, Func<ts_DataProductionFieldData, object>>[] InitializeFunctions()
        {
            // Each tuple pairs a column header with an accessor that maps one row to its cell
            // value, and the array order is the column order. Value is passed as a method group,
            // so ExportHelper.GetProductionFieldDataExportValue receives the whole row rather than
            // a single property. LastModifiedOn is converted through GetInvariantLongDate instead
            // of being returned as the raw LastModified value.
            return new[]
                   {
                       new Tuple<string, Func<ts_DataProductionFieldData, object>>("ProductionId"
                                                                                   , pfd => pfd.ProductionId),
                       new Tuple<string, Func<ts_DataProductionFieldData, object>>("ProductionFieldTypeId"
                                                                                   , pfd => pfd.ProductionFieldTypeId),
                       new Tuple<string, Func<ts_DataProductionFieldData, object>>("Value"
                                                                                   , ExportHelper.GetProductionFieldDataExportValue),
                       new Tuple<string, Func<ts_DataProductionFieldData, object>>("LastModifiedOn",
                                                                                   pfd =>
                                                                                   ExportHelper.GetInvariantLongDate(
                                                                                       pfd.LastModified))
                   };
        }


        /// <summary>
        /// Callers may pass any number of cultures through the params array, and every
        /// localized-name helper below receives that same array.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file-level labels are borrowed from the ProductionFieldDataId property, which is
            // not one of the exported columns.
            return new CsvFile
                   {
                       Name = FileName,
                       LocalizedNames =
                           ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(
                               s => s.ProductionFieldDataId, cultures),
                       Columns = new[]
                                 {
                                     new CsvColumn
                                     {
                                         // These column names must equal the headers in
                                         // InitializeFunctions. The Relations arrays mark foreign
                                         // keys. ProductionId points at the ProductionId column of
                                         // productions.csv by literal strings.
                                         // ProductionFieldTypeId uses
                                         // ProductionFieldTypesDataBuilder.FileName and
                                         // IdentityColumnName, so a change to either constant
                                         // carries over automatically. Value is declared String
                                         // and takes its labels from the DataValue property. The
                                         // last column description comes ready-made from
                                         // CreateLastModifiedOnCsvColumn.
                                         Name = "ProductionId",
                                         DataType = CsvDataType.Int,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>
                                             (a => a.ProductionId, cultures)
                                         ,
                                         Relations = new[]
                                                     {
                                                         new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" }
                                                     }                                      
                                     },
                                     new CsvColumn
                                     {
                                         Name = "ProductionFieldTypeId",
                                         DataType = CsvDataType.Int,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>
                                             (a => a.ProductionFieldTypeId, cultures)
                                         ,
                                         Relations = new[]
                                                     {
                                                         new CsvRelation { CsvFile = ProductionFieldTypesDataBuilder.FileName, Column = ProductionFieldTypesDataBuilder.IdentityColumnName }
                                                     }                                                                                  
                                     },
                                     new CsvColumn
                                     {
                                         Name = "Value",
                                         DataType = CsvDataType.String,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>
                                             (a => a.DataValue, cultures)
                                         ,
                                     },
                                     ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                 }
                   };
        }

    }
}
