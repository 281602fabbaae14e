/*
 * Describes and produces activityStatus.csv, the list of activity statuses. InitializeFunctions
 * turns each ts_DataActivityStatus record into five cells and passes its text fields through
 * ExportHelper.ConvertLineBreaks. GetMetaData reports the same columns with their types and
 * localized names, and it marks Name as the display column. The key column header is held in
 * IdentityColumnName, so both methods spell it the same way.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Export.Csv2_1
{
    public class ActivityStatusDataBuilder : CsvDataBuilder<ts_DataActivityStatus>, ICsvMetaDataProvider
    {
        public const string FileName = "activityStatus.csv";
        /// <summary>
        /// This header names the key column. It is the first cell of every row and the first column
        /// in the metadata.
        /// </summary>
        public const string IdentityColumnName = "ActivityStatusId";

        protected override Tuple<string, Func<ts_DataActivityStatus, object>>[] InitializeFunctions()
        {
            // Name, PrintName and the string form of Status all go through ConvertLineBreaks
            // before export, while the identity value and the date are written as they are. For
            // example, Status is first turned into text by ToString and only then converted.
            return new[]
                {
                    Tuple.Create<string, Func<ts_DataActivityStatus, object>>(IdentityColumnName, ass =>ass.ActivityStatusId),
                    Tuple.Create<string, Func<ts_DataActivityStatus, object>>("Name", ass =>ExportHelper.ConvertLineBreaks(ass.Name)),
                    Tuple.Create<string, Func<ts_DataActivityStatus, object>>("PrintName", ass =>ExportHelper.ConvertLineBreaks(ass.PrintName)),
                    Tuple.Create<string, Func<ts_DataActivityStatus, object>>("StatusType", ass =>ExportHelper.ConvertLineBreaks(ass.Status.ToString())),
                    Tuple.Create<string, Func<ts_DataActivityStatus, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat refers to the Name column by its header. The file's localized names
            // come from the ts_DataActivityStatus_C type, not from a property.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataActivityStatus_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // The identity column is the only column in this file that gets no
                        // localized names.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int,
                    },
                    new CsvColumn
                    {
                        Name = "PrintName",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a=>a.PrintName,cultures),
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a=>a.Name,cultures),
                    },
                    new CsvColumn
                    {
                        Name = "StatusType",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a=>a.Status,cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
