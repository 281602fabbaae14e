/*
 * Exports roles as rows of roles.csv and describes those columns as metadata, linking each role to
 * its production and its role type. InitializeFunctions supplies one name-and-extractor pair per
 * column. GetMetaData declares the same column names with their types and localized names, plus
 * relations to productions.csv and to the file named by RoleCategoryDataBuilder.
 */
using System;
using System.Globalization;
using Jalbeno.Framework;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using CsvDataType = System.Tuple<string, System.Func<Jalbeno.DataClasses.Dispo.ts_DataRole,
    object>>;

namespace Jalbeno.Export.Csv2_0
{
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>, ICsvMetaDataProvider
    {
        public const string FileName = "roles.csv";
        public const string IdentityColumnName = "RoleId";

        protected override CsvDataType[] InitializeFunctions()
        {
            // Name comes from RoleExport with line breaks converted, Sort from Pos, and
            // EnglishName from EffektiveNameEN. Both flags go through ConvertBoolToString for true
            // and for false, whereas the time-flow IsPause cell is blank when false. LastModified
            // is written as an invariant long date, and the id columns are passed through as raw
            // values.
            var dataType = new[]
            {
                new CsvDataType(IdentityColumnName, data => data.RoleId),
                new CsvDataType("ProductionId", data => data.ProductionId),
                new CsvDataType("RoleTypeId", data => data.RoleTypeId),
                new CsvDataType("Name", data => ExportHelper.ConvertLineBreaks(data.RoleExport)),
                new CsvDataType("Sort", data => data.Pos),
                new CsvDataType("IsStarRole", data => ExportHelper.ConvertBoolToString(data.IsStarRole)),
                new CsvDataType("IsProductionTeam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam)),
                new CsvDataType("EnglishName", data => data.EffektiveNameEN),
                new CsvDataType("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified))
            };
            return dataType;
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized names are built from the RoleId property, and rows are
            // displayed through the Name column.
            var file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(b => b.RoleId, cultures)
            };
            
            // Every data column has an entry here, but this list puts RoleTypeId before
            // ProductionId while the data array emits ProductionId first. The EnglishName
            // localized names are built from NameEN even though its cells come from
            // EffektiveNameEN.
            file.Columns = new[]
            {
                new CsvColumn
                {
                    Name = IdentityColumnName,
                    DataType = Framework.Csv.MetaData.CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = "RoleTypeId",
                    DataType = Framework.Csv.MetaData.CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>((a => a.RoleTypeId), cultures),
                    Relations = new []
                    {
                        new CsvRelation
                        {
                            // Using the constant from RoleCategoryDataBuilder keeps this relation
                            // pointing at roleTypes.csv if that name changes; RoleTypeId is that
                            // file's identity column.
                            CsvFile = RoleCategoryDataBuilder.FileName,
                            Column = "RoleTypeId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "ProductionId",
                    DataType = Framework.Csv.MetaData.CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>((a => a.ProductionId), cultures),
                    Relations = new []
                    {
                        new CsvRelation
                        {
                            // The productions.csv name is a literal here and in
                            // ProductionTimeFlowDataBuilder, so both places must change together
                            // if the file is renamed.
                            CsvFile = "productions.csv",
                            Column = "ProductionId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = Framework.Csv.MetaData.CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>((a => a.RoleExport), cultures)
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = Framework.Csv.MetaData.CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Pos, cultures)
                },
                new CsvColumn
                {
                    Name = "IsStarRole",
                    DataType = Framework.Csv.MetaData.CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsStarRole, cultures)
                },
                new CsvColumn
                {
                    Name = "IsProductionTeam",
                    DataType = Framework.Csv.MetaData.CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsProductionTeam, cultures)
                },
                new CsvColumn
                {
                    Name = "EnglishName",
                    DataType = Framework.Csv.MetaData.CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.NameEN, cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };

            return file;
        }
    }
}
