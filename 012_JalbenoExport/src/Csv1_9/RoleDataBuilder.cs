/*
 * Exports role records as rows of a CSV file and describes that file's columns for consumers.
 * InitializeFunctions pairs each output column name with a selector that turns one ts_DataRole
 * into a cell value. Along the way it converts line breaks in text, turns booleans into text
 * through ExportHelper.ConvertBoolToString, and writes the modification date as an invariant long
 * date. GetMetaData builds a separate CsvFile description that lists the same column names with
 * their data types, per-culture display names and relations to the rolecategories and productions
 * files. Both lists are written out by hand, so a column added to one has to be added to the other
 * too.
 */
namespace Jalbeno.Export.Csv1_9;

using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>, ICsvMetaDataProvider
{
    /// <summary>
    /// Public, so another builder's CsvRelation can name this file through the constant, the way
    /// SeasonProductionDataBuilder does with SeasonDataBuilder.FileName.
    /// </summary>
    public const string FileName = "roles.csv";
    /// <summary>
    /// Built with nameof, so renaming RoleId in ts_DataRole renames the exported identity column in
    /// both the row data and the metadata.
    /// </summary>
    public const string IdentityColumnName = nameof(ts_DataRole.RoleId);

    /// <summary>
    /// Several column names are literals that differ from the property they read: RoleTypeId goes
    /// out as RoleCategoryId, RoleExport as Name, and Pos, Leporello and Plakat as Sort0, Sort1 and
    /// Sort2. Renaming those properties leaves the CSV header unchanged, while the nameof-based
    /// columns follow the rename.
    /// </summary>
    protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
    {
        return
        [
            new Tuple<string, Func<ts_DataRole, object>>(IdentityColumnName, data => data.RoleId),
            new Tuple<string, Func<ts_DataRole, object>>("RoleCategoryId", data => data.RoleTypeId),
            new Tuple<string, Func<ts_DataRole, object>>(nameof(ts_DataRole.ProductionId), data => data.ProductionId),
            new Tuple<string, Func<ts_DataRole, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.RoleExport)),
            new Tuple<string, Func<ts_DataRole, object>>("Sort0", data => data.Pos),
            new Tuple<string, Func<ts_DataRole, object>>("Sort1", data => data.Leporello),
            new Tuple<string, Func<ts_DataRole, object>>("Sort2", data => data.Plakat),
            new Tuple<string, Func<ts_DataRole, object>>(nameof(ts_DataRole.IsStarRole), data => ExportHelper.ConvertBoolToString(data.IsStarRole)),
            new Tuple<string, Func<ts_DataRole, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new Tuple<string, Func<ts_DataRole, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
            new Tuple<string, Func<ts_DataRole, object>>("IsProductionteam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam))
        ];
    }

    /// <summary>
    /// cultures is a params array, so callers may pass any number of cultures, including none; the
    /// same array is handed to each ExportHelper call that builds localized names.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // DisplayFormat holds the literal column name "Name", which is the column filled from
        // RoleExport; the file's own localized names are derived from the RoleId property.
        CsvFile metaData = new()
        {
            Name = FileName,
            DisplayFormat = "Name",
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(b => b.RoleId, cultures)
        };

        // Each of the two foreign-key columns carries a CsvRelation naming the target file and
        // column. rolecategories.csv and productions.csv are literals rather than constants, so a
        // rename of those files is not picked up here. The last-modified columns come from shared
        // ExportHelper factories, while the row data builds them inline under the names
        // LastModifiedOn and LastModifiedBy.
        metaData.Columns = [
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn
            {
                Name = "RoleCategoryId",
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.RoleTypeId, cultures),
                Relations =
                [
                    new CsvRelation { CsvFile = "rolecategories.csv", Column = "RoleCategoryId" }
                ]
            },
            new CsvColumn
            {
                Name = nameof(ts_DataRole.ProductionId),
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.ProductionId, cultures),
                Relations =
                [
                    new CsvRelation { CsvFile = "productions.csv", Column = nameof(ts_DataRole.ProductionId) }
                ]
            },
            new CsvColumn
            {
                Name = "Name",
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.RoleExport, cultures)
            },
            new CsvColumn
            {
                Name = "Sort0",
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Pos, cultures)
            },
            new CsvColumn
            {
                Name = "Sort1",
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Leporello, cultures)
            },
            new CsvColumn
            {
                Name = "Sort2",
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.Plakat, cultures)
            },
            new CsvColumn
            {
                Name = nameof(ts_DataRole.IsStarRole),
                DataType = CsvDataType.Boolean,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsStarRole, cultures)
            },
            new CsvColumn
            {
                Name = "IsProductionteam",
                DataType = CsvDataType.Boolean,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRole>(a => a.IsProductionTeam, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
        ];

        return metaData;
    }
}
