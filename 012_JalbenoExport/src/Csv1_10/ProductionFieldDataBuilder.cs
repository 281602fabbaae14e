/*
 * Exports production field data records to productionfielddata.csv and describes that file for
 * consumers. InitializeFunctions pairs each output column name with a selector that turns one
 * record into a cell value. GetMetaData returns the matching schema: the same column names, their
 * data types, per-culture display names, and links to the productions and field-type files. The
 * two methods share no state and are tied only by the column names they both spell out, so
 * renaming or adding a column means editing both.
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
    public class ProductionFieldDataBuilder : CsvDataBuilder<ts_DataProductionFieldData>, ICsvMetaDataProvider
    {
        public const string FileName = "productionfielddata.csv";

        protected override Tuple<string, Func<ts_DataProductionFieldData, object>>[] InitializeFunctions()
        {
            // Value is passed as a method group, so the helper receives the whole record rather
            // than one property. The last-modified values go through shared helpers that produce
            // an invariant date text and a user name.
            return [
                new("ProductionId", pfd => pfd.ProductionId)
                , new("ProductionFieldTypeId", pfd => pfd.ProductionFieldTypeId)
                , new("Value", ExportHelper.GetProductionFieldDataExportValue)
                , new("LastModifiedOn", pfd => ExportHelper.GetInvariantLongDate(pfd.LastModified))
                , new("LastModifiedBy", pfd => ExportHelper.GetUserName(pfd.UserModified))
            ];
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(s => s.ProductionFieldDataId, cultures),
                Columns = [
                    new CsvColumn
                    {
                        Name = "ProductionId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(a => a.ProductionId, cultures),
                        Relations = [
                            new CsvRelation
                            {
                                // ProductionId points at the ProductionId column of
                                // productions.csv, which ties each field value to its production.
                                CsvFile = "productions.csv",
                                Column = "ProductionId"
                            }
                        ]
                    },
                    new CsvColumn
                    {
                        Name = "ProductionFieldTypeId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(a => a.ProductionFieldTypeId, cultures),
                        Relations = [
                            new CsvRelation
                                    {
                                        // This file name and column text must stay equal to
                                        // ProductionFieldTypesDataBuilder.FileName and
                                        // IdentityColumnName, which hold the same strings as
                                        // constants.
                                        CsvFile = "productionfieldtypes.csv",
                                        Column = "ProductionFieldTypeId"
                                    } 
                        ]
                    },
                    new CsvColumn
                    {
                        Name = "Value",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldData>(a => a.DataValue, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                ]
            };
        }

    }
}
