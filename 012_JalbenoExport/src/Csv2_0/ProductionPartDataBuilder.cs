/*
 * Produces productionparts.csv, with one row per ProductionChild link between a parent production
 * and a child production. InitializeFunctions gives the four column accessors, and GetMetaData
 * describes the same columns. Both ParentProductionId and ChildProductionId are marked as
 * references to ProductionId in productions.csv, so each row joins two rows of that file. Sort is
 * exported as an integer beside the pair, and LastModifiedOn is formatted through
 * GetInvariantLongDate. Column names and their order must be kept identical in the two methods by
 * hand.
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
    /// Exports parent-child production data as back office csv file version 2_0
    /// </summary>
    public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>, ICsvMetaDataProvider
    {
        #region
        /// <summary>
        /// GetMetaData reports this constant as the file name. Unlike some builders in this
        /// namespace, this one declares no IdentityColumnName constant.
        /// </summary>
        public const string FileName = "productionparts.csv";
        #endregion

        /// <summary>
        /// Creates the columns of csv file. Each column has: name, expression.
        /// </summary>
        protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions()
        {
            // A row has no identity column of its own. It consists of the two production ids, Sort
            // as stored on the ProductionChild, and the modification time converted by
            // GetInvariantLongDate.
            return new[]
                   {
                       new Tuple<string, Func<ProductionChild, object>>("ParentProductionId"
                                                                                   , data => data.ParentProductionId),
                       new Tuple<string, Func<ProductionChild, object>>("ChildProductionId"
                                                                                   , data => data.ChildProductionId),   
                       new Tuple<string, Func<ProductionChild, object>>("Sort"
                                                                                    , data => data.Sort),
                       new Tuple<string, Func<ProductionChild, object>>("LastModifiedOn",
                                                                                   data =>
                                                                                   ExportHelper.GetInvariantLongDate(
                                                                                       data.LastModified))
                   };
        }

        /// <summary>
        /// Every labelled column takes its per-culture names from the ProductionChild property of
        /// the same name. The file-level labels reuse those of ChildProductionId.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            return new CsvFile
                   {
                       Name = FileName,
                       LocalizedNames =
                           ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(
                               pp => pp.ChildProductionId, cultures),
                       Columns = new[]
                                 {
                                     new CsvColumn
                                     {
                                         // Both id columns carry identical relations to
                                         // productions.csv and ProductionId, written as literals.
                                         // Renaming that file or column therefore has to be
                                         // repeated in each of them, and in the other builders
                                         // that use the same literals.
                                         Name = "ParentProductionId",
                                         DataType = CsvDataType.Int,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>
                                             (a => a.ParentProductionId, cultures),
                                         Relations = new[]
                                                     {
                                                         new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" }
                                                     }                                      
                                     },
                                     new CsvColumn
                                     {
                                         Name = "ChildProductionId",
                                         DataType = CsvDataType.Int,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>
                                             (a => a.ChildProductionId, cultures),
                                         Relations = new[]
                                                     {
                                                         new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" }
                                                     } 
                                     },
                                     new CsvColumn
                                     {
                                         Name = "Sort",
                                         DataType = CsvDataType.Int,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>
                                             (a => a.Sort, cultures),
                                     },
                                     ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                 }
                   };
        }

    }
}
