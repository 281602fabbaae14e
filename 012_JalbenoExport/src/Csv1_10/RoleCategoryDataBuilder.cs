/*
 * Describes role categories for CSV export in two parallel lists. InitializeFunctions pairs each
 * output column name with a lambda that reads and formats a value from a ts_DataRoleType.
 * GetMetaData describes the same six columns, in the same order, with their data types and
 * culture-specific display names. Adding or renaming a column therefore means editing both
 * methods.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using CsvColumn = Jalbeno.Framework.Csv.MetaData.CsvColumn;
using CsvDataType = Jalbeno.Framework.Csv.MetaData.CsvDataType;
using CsvFile = Jalbeno.Framework.Csv.MetaData.CsvFile;

using System.Globalization;

namespace Jalbeno.Export.Csv1_10;

public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>, ICsvMetaDataProvider
{
    public const string FileName = "rolecategories.csv";
    /// <summary>
    /// RoleDataBuilder points its RoleCategoryId relation at FileName and this constant, so
    /// changing either value also changes that relation.
    /// </summary>
    public const string IdentityColumnName = "RoleCategoryId";

    /// <summary>
    /// Name passes through ExportHelper.ConvertLineBreaks, but EnglishName is written exactly as
    /// read. TypeId holds RoleTypeCategoryId. The date and user columns use the same ExportHelper
    /// calls as the other builders in this namespace.
    /// </summary>
    protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
    {
        return new []
        {
            new Tuple<string, Func<ts_DataRoleType, object>>(IdentityColumnName, data => data.RoleTypeId),
            new Tuple<string, Func<ts_DataRoleType, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
            new Tuple<string, Func<ts_DataRoleType, object>>("TypeId", data => data.RoleTypeCategoryId),
            new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
            new Tuple<string, Func<ts_DataRoleType, object>>("EnglishName", data=>data.NameEN)
        };
    }
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        return new CsvFile
        {
            Name = FileName,
            DisplayFormat = nameof(ts_DataRoleType.Name),
            LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataRoleType_C), cultures),
            Columns = new[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                new CsvColumn { Name = nameof(ts_DataRoleType.Name), DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(a => a.Name, cultures) },
                new CsvColumn { Name = "TypeId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(a => a.RoleTypeCategoryId, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                new CsvColumn { Name = "EnglishName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(a => a.NameEN, cultures) }
            }
        };
    }
}
