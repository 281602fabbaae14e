/*
 * Describes module group records of type ts_DataOwnerGroup as a CSV file. Each column name is
 * paired with a function that reads its value from a record. GetMetaData builds matching metadata
 * with data types, localized names and the shared last-modified columns from ExportHelper. Both
 * lists use the same column names, so they have to be edited together.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_9;

public class ModuleGroupDataBuilder : CsvDataBuilder<ts_DataOwnerGroup>, ICsvMetaDataProvider
{
    public const string FileName = "modulegroups.csv";
    public const string IdentityColumnName = "ModuleGroupId";

    /// <summary>
    /// The Modul enum is written twice. Format "d" gives its numeric value and "g" its member name,
    /// so a member with underlying value 3 appears as "3" under ModuleId and as its name under
    /// ModuleName.
    /// </summary>
    protected override Tuple<string, Func<ts_DataOwnerGroup, object>>[] InitializeFunctions() => [
        new Tuple<string, Func<ts_DataOwnerGroup, object>>(IdentityColumnName, data => data.OwnerGroupId),
        new Tuple<string, Func<ts_DataOwnerGroup, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
        new Tuple<string, Func<ts_DataOwnerGroup, object>>("ModuleId", data => data.Modul.ToString("d")),
        new Tuple<string, Func<ts_DataOwnerGroup, object>>("ModuleName", data => data.Modul.ToString("g")),
        new Tuple<string, Func<ts_DataOwnerGroup, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
        new Tuple<string, Func<ts_DataOwnerGroup, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];

    /// <summary>
    /// Both module columns take their localized names from the same Modul property. Only ModuleId
    /// carries an enum data type built from ts_Module for the given cultures, while ModuleName is
    /// declared as plain text.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures) => new CsvFile {
        Name = FileName,
        DisplayFormat = nameof(ts_DataOwnerGroup.Name),
        LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataOwnerGroup_C), cultures),
        Columns = [
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn { 
                Name = nameof(ts_DataOwnerGroup.Name), 
                DataType = CsvDataType.String, 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Name, cultures)
            },
            new CsvColumn { 
                Name = "ModuleId", 
                DataType = CsvDataType.CreateEnumDataType<ts_Module>(cultures), 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Modul, cultures)
            },
            new CsvColumn { 
                Name = "ModuleName", 
                DataType = CsvDataType.String, 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Modul, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
        ]
    };
}
