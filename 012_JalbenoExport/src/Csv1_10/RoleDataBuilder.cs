/*
 * Turns roles into roles.csv rows and describes that file's schema. InitializeFunctions gives each
 * column a name and a lambda over ts_DataRole. GetMetaData lists those columns with data types and
 * localized names, and gives the two foreign id columns relations to other CSV files. Both lists
 * hold the same twelve names, but the LastModified pair sits at a different position in each.
 * Names must agree across both methods, because the metadata describes the columns the functions
 * produce.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using CsvColumn = Jalbeno.Framework.Csv.MetaData.CsvColumn;
using CsvDataType = Jalbeno.Framework.Csv.MetaData.CsvDataType;
using CsvFile = Jalbeno.Framework.Csv.MetaData.CsvFile;
using CsvRelation = Jalbeno.Framework.Csv.MetaData.CsvRelation;

using System.Globalization;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// Serves as the row builder through its CsvDataBuilder base and as the schema source through
    /// ICsvMetaDataProvider.
    /// </summary>
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>, ICsvMetaDataProvider
    {
        public const string FileName = "roles.csv";
        public const string IdentityColumnName = "RoleId";

        /// <summary>
        /// The exported Name holds RoleExport after ConvertLineBreaks, and RoleCategoryId holds
        /// RoleTypeId. Sort0, Sort1 and Sort2 carry Pos, Leporello and Plakat in that order. The
        /// IsStarRole and IsProductionteam flags are passed through ConvertBoolToString rather than
        /// handed over as raw booleans.
        /// </summary>
        protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
        {
            return new[]
            {
                new Tuple<string, Func<ts_DataRole, object>>(IdentityColumnName, data => data.RoleId),
                new Tuple<string, Func<ts_DataRole, object>>("RoleCategoryId", data => data.RoleTypeId),
                new Tuple<string, Func<ts_DataRole, object>>("ProductionId", data => data.ProductionId),
                new Tuple<string, Func<ts_DataRole, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.RoleExport)),
                new Tuple<string, Func<ts_DataRole, object>>("Sort0", data => data.Pos),
                new Tuple<string, Func<ts_DataRole, object>>("Sort1", data => data.Leporello),
                new Tuple<string, Func<ts_DataRole, object>>("Sort2", data => data.Plakat),
                new Tuple<string, Func<ts_DataRole, object>>("IsStarRole", data => ExportHelper.ConvertBoolToString(data.IsStarRole)),
                new Tuple<string, Func<ts_DataRole, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                new Tuple<string, Func<ts_DataRole, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
                new Tuple<string, Func<ts_DataRole, object>>("IsProductionteam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam)),
                new Tuple<string, Func<ts_DataRole, object>>("EnglishName", data=>data.EffektiveNameEN)
            };
        }
        /// <summary>
        /// DisplayFormat is the string "Name" from nameof, which matches the exported column filled
        /// from RoleExport rather than from a property called Name.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The RoleCategoryId relation is built from RoleCategoryDataBuilder's constants, so it
            // follows any rename there. The ProductionId relation spells out "productions.csv" and
            // "ProductionId" as literals, which the compiler does not tie to the builder that
            // writes that file. The two flag columns are declared CsvDataType.Boolean, even though
            // their values go through ConvertBoolToString.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = nameof(ts_DataRole.Name),
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(b => b.RoleId, cultures),
                Columns = new[]
                {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn { Name = "RoleCategoryId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.RoleTypeId, cultures), Relations = new[] { new CsvRelation { CsvFile = RoleCategoryDataBuilder.FileName, Column = RoleCategoryDataBuilder.IdentityColumnName } } },
                    new CsvColumn { Name = nameof(ts_DataRole.ProductionId), DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.ProductionId, cultures), Relations = new[] { new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" } } },
                    new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.RoleExport, cultures) },
                    new CsvColumn { Name = "Sort0", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Pos, cultures) },
                    new CsvColumn { Name = "Sort1", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Leporello, cultures) },
                    new CsvColumn { Name = "Sort2", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Plakat, cultures) },
                    new CsvColumn { Name = nameof(ts_DataRole.IsStarRole), DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsStarRole, cultures) },
                    new CsvColumn { Name = "IsProductionteam", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsProductionTeam, cultures) },
                    new CsvColumn { Name = "EnglishName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.NameEN, cultures) },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                }
            };
        }
    }
}
