/*
 * Exports production field type definitions to productionfieldtypes.csv and supplies that file's
 * schema. InitializeFunctions sets the column order and how each cell is derived from a record.
 * GetMetaData repeats the same names with data types and per-culture display names. The field data
 * file links to this one through the same file name and identity column text, so FileName and
 * IdentityColumnName are the keys its relation points at.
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
    public class ProductionFieldTypesDataBuilder : CsvDataBuilder<ts_DataProductionFieldTypes>, ICsvMetaDataProvider
    {
        public const string FileName = "productionfieldtypes.csv";
        /// <summary>
        /// Used both as the first selector's name and as the identity column in GetMetaData, so
        /// those two cannot drift apart. The field data file's relation spells the same text out
        /// literally, so it does not follow a change here.
        /// </summary>
        public const string IdentityColumnName = "ProductionFieldTypeId";

        protected override Tuple<string, Func<ts_DataProductionFieldTypes, object>>[] InitializeFunctions()
        {
            // DataType goes through a helper rather than being written raw, and Note goes through
            // ConvertLineBreaks, so both cells hold the helpers' output rather than the stored
            // value.
            return [
                new (IdentityColumnName, pft => pft.ProductionFieldTypeId)
                , new ("Name", pft => pft.Name)
                , new ("Code", pft => pft.Code)
                , new ("DataType", pft => ExportHelper.GetProductionFieldTypeExportDataType(pft.DataType))
                , new ("Note", pft =>  ExportHelper.ConvertLineBreaks(pft.Note))
                , new ("LastModifiedOn", pft => ExportHelper.GetInvariantLongDate(pft.LastModified))
                , new ("LastModifiedBy", pft => ExportHelper.GetUserName(pft.UserModified))
            ];
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[Name] ([Code])",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(s => s.ProductionFieldTypeId, cultures),
                Columns = [
                    new CsvColumn
                    {
                        // The identity column carries no LocalizedNames, unlike the other columns
                        // listed inline in this method.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a => a.Name, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Code",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a => a.Code, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "DataType",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a => a.DataType, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Note",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionFieldTypes>(a => a.Note, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                ]
            };
        }
    }
}
