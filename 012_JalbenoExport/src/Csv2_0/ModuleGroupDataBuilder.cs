using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// DataBuilder for producing the CSV-file containing all module groups. 
    /// </summary>
    public class ModuleGroupDataBuilder :
        CsvDataBuilder<ts_DataOwnerGroup>,
        ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the CSV file.
        /// </summary>
        public const string FileName = "modulegroups.csv";

        /// <summary>
        /// The name of the ModuleGroupId column.
        /// </summary>
        /// <remarks>
        /// This column is used by other CSV files as reference to the identity column. So changing this 
        /// constant may break other CSV files.
        /// </remarks>
        public const string IdentityColumnName = "ModuleGroupId";

        /// <summary>
        /// This method returns a list of functional descriptions for each column. Each function
        /// takes a module group data object and transforms it into a string for the CSV file.
        /// All strings will be put into double-quotes automatically.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// All columns will be exported (including the optional ones).
        /// </remarks>
        protected override Tuple<string, Func<ts_DataOwnerGroup, object?>>[] InitializeFunctions()
        {
            // ModuleId holds the enum's integer value and ModuleName holds its name in the "g"
            // format. Because the same enum is exported twice, a receiver can read it either way.
            // Renaming or renumbering enum members changes the values that are exported.
            return new[]
            {
                new Tuple<string, Func<ts_DataOwnerGroup, object?>>(IdentityColumnName, data => data.OwnerGroupId),
                new Tuple<string, Func<ts_DataOwnerGroup, object?>>(
                    "Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataOwnerGroup, object?>>(
                    "ModuleId",
                    data => (int)data.Modul),
                new Tuple<string, Func<ts_DataOwnerGroup, object?>>(
                    "ModuleName",
                    data => data.Modul.ToString("g")),
                new Tuple<string, Func<ts_DataOwnerGroup, object?>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            };
        }


        /// <summary>
        /// Describes modulegroups.csv for receivers, with columns in the same order as
        /// InitializeFunctions.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // ModuleId is declared as an enum data type built from ts_Module. This lets receivers
            // map each number to a localized name for every requested culture. ModuleName is a
            // plain string.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataOwnerGroup_C), cultures),
                Columns = new[]
                {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Name, cultures)
                    },
                    new CsvColumn { Name = "ModuleId", DataType = CsvDataType.CreateEnumDataType<ts_Module>(cultures) },
                    new CsvColumn
                    {
                        Name = "ModuleName",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Modul, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
