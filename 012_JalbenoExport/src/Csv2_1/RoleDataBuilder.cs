/*
 * Exports roles to roles.csv and describes the file's columns. InitializeFunctions turns each role
 * into cell values, writing the flags through ConvertBoolToString and the name through
 * ConvertLineBreaks. GetMetaData declares the same columns with types, localized labels and links
 * to the role-type and production files. The column names in the two methods are written
 * separately and must stay identical, or a column's data and its description will not line up.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>, ICsvMetaDataProvider
    {
        public const string FileName = "roles.csv";

        /// <summary>
        /// Used as the first data header and as the identity column name in the metadata.
        /// </summary>
        public const string IdentityColumnName = "RoleId";

        protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
        {
            // The header names do not follow the property names: Sort carries Pos unchanged, Name
            // carries RoleExport, and EnglishName is read from EffektiveNameEN.
            return new[] {
                new Tuple<string, Func<ts_DataRole, object>>(IdentityColumnName, (data => data.RoleId)),
                new Tuple<string, Func<ts_DataRole, object>>("ProductionId", (data => data.ProductionId)),
                new Tuple<string, Func<ts_DataRole, object>>("RoleTypeId", (data => data.RoleTypeId)),
                new Tuple<string, Func<ts_DataRole, object>>("Name", (data => ExportHelper.ConvertLineBreaks(data.RoleExport))),
                new Tuple<string, Func<ts_DataRole, object>>("Sort", (data => data.Pos)),
                new Tuple<string, Func<ts_DataRole, object>>("IsStarRole", (data => ExportHelper.ConvertBoolToString(data.IsStarRole))),
                new Tuple<string, Func<ts_DataRole, object>>("IsProductionTeam", (production => ExportHelper.ConvertBoolToString(production.IsProductionTeam))),
                new Tuple<string, Func<ts_DataRole, object>>("EnglishName", (data => data.EffektiveNameEN)),
                new Tuple<string, Func<ts_DataRole, object>>("LastModifiedOn", (production => ExportHelper.GetInvariantLongDate(production.LastModified)))
            };
        }

        /// <summary>
        /// Builds a new CsvFile on each call and passes the cultures array to every localized-name
        /// helper.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized names are taken from the RoleId property, and DisplayFormat
            // refers to the Name column.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(b => b.RoleId, cultures)
            };

            // RoleTypeId relates to the RoleTypeId column of roleTypes.csv, which is the identity
            // column RoleCategoryDataBuilder writes. Taking the file name from that builder's
            // constant keeps the link valid if the file is renamed, while the productions link
            // uses a literal name. The two flag columns are declared Boolean, and their cells hold
            // the strings produced by ConvertBoolToString.
            csvFile.Columns = new[] {
                new CsvColumn
                {
                    Name = IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataRole.RoleTypeId),
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.RoleTypeId, cultures),
                    Relations = new[] {
                        new CsvRelation
                        {
                            CsvFile = RoleCategoryDataBuilder.FileName,
                            Column = nameof(ts_DataRole.RoleTypeId)
                        }
                     }
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataRole.ProductionId),
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.ProductionId, cultures),
                    Relations = new[] {
                        new CsvRelation
                        {
                            CsvFile = "productions.csv",
                            Column = nameof(ts_DataRole.ProductionId)
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.RoleExport, cultures)
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Pos, cultures)
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataRole.IsStarRole),
                    DataType = CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsStarRole, cultures)
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataRole.IsProductionTeam),
                    DataType = CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsProductionTeam, cultures)
                },
                new CsvColumn
                {
                    Name = "EnglishName",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.NameEN, cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };

            return csvFile;
        }
    }
}
