/*
 * Exports ts_DataRoleType records as rows of rolecategories.csv and describes that file's schema.
 * InitializeFunctions maps each column name to a reader of one record. GetMetaData lists the same
 * five columns in the same order, with their types and localized names.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9;

public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>, ICsvMetaDataProvider
{
    public const string FileName = "rolecategories.csv";
    /// <summary>
    /// The column name differs from the source property: its values come from RoleTypeId.
    /// </summary>
    public const string IdentityColumnName = "RoleCategoryId";

    /// <summary>
    /// TypeId is filled from RoleTypeCategoryId, and Name passes through ConvertLineBreaks. Names
    /// and order must stay matched to Columns in GetMetaData.
    /// </summary>
    protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
    {
        return new[]
        {
            new Tuple<string, Func<ts_DataRoleType, object>>(
                IdentityColumnName,
                data => data.RoleTypeId
            ),
            new Tuple<string, Func<ts_DataRoleType, object>>(
                nameof(ts_DataRoleType.Name),
                data => data.Name.ConvertLineBreaks()
            ),
            new Tuple<string, Func<ts_DataRoleType, object>>(
                "TypeId",
                data => data.RoleTypeCategoryId
            ),
            new Tuple<string, Func<ts_DataRoleType, object>>(
                "LastModifiedOn",
                production => production.LastModified.GetInvariantLongDate()
            ),
            new Tuple<string, Func<ts_DataRoleType, object>>(
                "LastModifiedBy",
                production => production.UserModified.GetUserName()
            )
        };
    }


    /// <summary>
    /// The file's localized names come from the ts_DataRoleType_C type as a whole rather than from
    /// a property, and DisplayFormat points at the Name column.
    /// </summary>
    public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
    {
        var csvFile = new CsvFile
        {
            Name = FileName,
            DisplayFormat = "Name",
            LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataRoleType_C), cultures)
        };

        // Unlike the ID columns in the production builders, TypeId declares no relation to another
        // file, and the identity column has no localized names.
        csvFile.Columns = new[]
        {
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn
            {
                Name = nameof(ts_DataRoleType.Name),
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(
                    a => a.Name, cultures)
            },
            new CsvColumn
            {
                Name = "TypeId",
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(
                    a => a.RoleTypeCategoryId, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures),
        };

        return csvFile;
    }
}
