/*
 * Exports the parent-child links between productions to productionparts.csv and describes that
 * file. Each ProductionChild record becomes one row holding two production ids, a sort value and
 * the shared last-modified columns. GetMetaData declares the same columns, relating both id
 * columns to ProductionId in productions.csv. The column names are repeated as literals in both
 * methods, so a change to one must be mirrored in the other.
 */
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System.Linq.Expressions;

namespace Jalbeno.Export.Csv1_10
{
    public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>, ICsvMetaDataProvider
    {
        public const string FileName = "productionparts.csv";

        protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions()
        {
            return [
                new("ParentProductionId", data => data.ParentProductionId)
                , new("ChildProductionId", data => data.ChildProductionId)
                , new("Sort", data => data.Sort)
                , new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
                , new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            ];
        }

        /// <summary>
        /// Takes any number of cultures and passes each one to the localized-name helpers, so the
        /// display names are produced for every requested culture.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized names come from the ChildProductionId property. No
            // DisplayFormat is set, unlike in the field-type and time-flow files.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(pp => pp.ChildProductionId, cultures),
                Columns = [
                    new CsvColumn
                    {
                        Name = "ParentProductionId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(a => a.ParentProductionId, cultures),
                        Relations = [
                            new CsvRelation
                            {
                                // Both id columns relate to the same ProductionId column, so each
                                // row joins two rows of productions.csv: the parent and the child.
                                CsvFile = "productions.csv",
                                Column = "ProductionId"
                            }
                        ]
                    },
                    new CsvColumn
                    {
                        Name = "ChildProductionId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(a => a.ChildProductionId, cultures),
                        Relations = [
                            new CsvRelation
                            {
                                CsvFile = "productions.csv",
                                Column = "ProductionId"
                            }
                        ]
                    },
                    new CsvColumn
                    {
                        Name = "Sort",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(a => a.Sort, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                ]
            };
        }
    }
}
