/*
 * Exports ts_DataOwnerGroup records as owners.csv, with OwnerId as the key column.
 * InitializeFunctions supplies the column name and value selector for each of the four columns.
 * GetMetaData describes those same columns with their types and per-culture captions; the last
 * column comes from ExportHelper.CreateLastModifiedOnCsvColumn. Renaming or adding a column means
 * changing both lists together.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Csv;
using System;
using System.Globalization;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;
using Jalbeno.Core.Export;

namespace Jalbeno.Export.Csv2_2
{
    public class ModuleGroupDataBuilder : CsvDataBuilder<ts_DataOwnerGroup>, ICsvMetaDataProvider
    {
        public const string FileName = "owners.csv";
        public const string IdentityColumnName = "OwnerId";

        #region Columns
        protected override Tuple<String, Func<ts_DataOwnerGroup, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<ts_DataOwnerGroup, Object>>[]
            {
                new (IdentityColumnName, data => data.OwnerGroupId),
                new ("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                new ("Module", data => data.Modul.ToString("g")),
                new ("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified)),
            };
        }
        #endregion

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataOwnerGroup_C), cultures),
                Columns = new CsvColumn[]
                {
                    new() { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new()
                    {
                        Name = "Name", DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Name, cultures)
                    },
                    new()
                    {
                        Name = "Module", DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Modul, cultures)
                    },

                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };

            return file;
        }
    }
}
