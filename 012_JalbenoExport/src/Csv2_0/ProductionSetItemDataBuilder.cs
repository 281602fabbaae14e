/*
 * Produces ProjectFestivalItems.csv, with one row per ts_DataProductionSetItem pairing a
 * ProductionSetId with a ProductionId. InitializeFunctions returns the four accessors, and
 * GetMetaData returns the matching column descriptions. The ProjectFestivalId column links to
 * ProductionSetDataBuilder through its FileName and IdentityColumnName constants, while
 * ProductionId links to productions.csv by literal strings. Row values are read from
 * ts_DataProductionSetItem, but column labels come from ProductionSetItemExportModel properties
 * with the same names. A property renamed on one of the two types but not on the other therefore
 * breaks the build here.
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
    /// Exports ProjectFestival item data as back office csv file version 2_0
    /// </summary>
    public class ProductionSetItemDataBuilder : CsvDataBuilder<ts_DataProductionSetItem>, ICsvMetaDataProvider
    {
        #region
        /// <summary>
        /// GetMetaData reports this constant as the file name, and it is public so other code can
        /// refer to the file.
        /// </summary>
        public const string FileName = "ProjectFestivalItems.csv";
        /// <summary>
        /// This constant is both the first header in InitializeFunctions and the first column name
        /// in GetMetaData, which keeps the two in step. The column is filled from
        /// ProductionSetItemId.
        /// </summary>
        public const string IdentityColumnName = "ProjectFestivalItemId";
        #endregion

        /// <summary>
        /// Creates the columns of csv file. Each column has: name, expression.
        /// </summary>
        protected override Tuple<string, Func<ts_DataProductionSetItem, object>>[] InitializeFunctions()
        {
            // LastModifiedOn reads LastModifiedValue, not LastModified as the other builders do,
            // and is written as an invariant long date (yyyy-MM-dd). Names and order must match
            // the Columns array in GetMetaData.
            return new[]
                   {
                       new Tuple<string, Func<ts_DataProductionSetItem, object>>(IdentityColumnName
                                                                                    , data => data.ProductionSetItemId),
                       new Tuple<string, Func<ts_DataProductionSetItem, object>>("ProjectFestivalId", 
                                                                                    data => data.ProductionSetId),
                       new Tuple<string, Func<ts_DataProductionSetItem, object>>("ProductionId"
                                                                                    , data => data.ProductionId),
                      
                       new Tuple<string, Func<ts_DataProductionSetItem, object>>("LastModifiedOn",
                                                                                    data =>
                                                                                    ExportHelper.GetInvariantLongDate(data.LastModifiedValue))
                   };
        }

        /// <summary>
        /// Every column label comes from a ProductionSetItemExportModel property, while the
        /// file-level labels come from the ts_DataProductionSetItem_C type.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The ProjectFestivalId relation uses the constants of ProductionSetDataBuilder, so it
            // follows any change to that file's name or key header. The ProductionId relation
            // repeats the productions.csv and ProductionId literals used by the other builders, so
            // renaming that file or column must be done in each place. The final column
            // description comes from the shared CreateLastModifiedOnCsvColumn helper.
            return new CsvFile
                   {
                       Name = FileName,                       
                       LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataProductionSetItem_C)
                           ,cultures),
                       Columns = new[]
                                 {
                                     new CsvColumn{Name = IdentityColumnName, DataType = CsvDataType.Int
                                         , LocalizedNames =
                                            ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(
                                                a => a.ProductionSetItemId,cultures)
                                     },
                                     
                                     new CsvColumn
                                     {
                                         Name = "ProjectFestivalId",
                                         DataType = CsvDataType.Int,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(
                                                 a => a.ProductionSetId, cultures),
                                          Relations = new[]
                                                     {
                                                         new CsvRelation { CsvFile = ProductionSetDataBuilder.FileName, Column = ProductionSetDataBuilder.IdentityColumnName }
                                                     }                                                  
                                     },
                                     new CsvColumn
                                     {
                                         Name = "ProductionId",
                                         DataType =  CsvDataType.Int,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ProductionSetItemExportModel>(
                                                 a => a.ProductionId, cultures),
                                         Relations = new[]
                                                     {
                                                         new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" }
                                                     }                                                                                                         
                                     },
                                    
                                     ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                 }
					};
        }

    }
}
