/*
 * Exports activity status records as activityStatus.csv and describes that file's columns.
 * InitializeFunctions supplies one selector per column, and GetMetaData declares the matching
 * columns. The identity column name is shared through IdentityColumnName, so both methods spell it
 * the same way. The three text columns pass through ExportHelper.ConvertLineBreaks before export.
 */
namespace Jalbeno.Export.Csv2_0
{
    using System;
    using System.Globalization;

    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;
    
    public class ActivityStatusDataBuilder : CsvDataBuilder<ts_DataActivityStatus>, ICsvMetaDataProvider
    {
        #region Constant declarations
        
        public const string FileName = "activityStatus.csv";
        public const string IdentityColumnName = "ActivityStatusId";

        #endregion

        /// <summary>
        /// StatusType first turns Status into text with ToString, so the exported value is its text
        /// form. It then gets the same line break conversion as the Name and PrintName columns.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivityStatus, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataActivityStatus, object>>(IdentityColumnName, ass => ass.ActivityStatusId),
                Tuple.Create<string, Func<ts_DataActivityStatus, object>>("Name", ass => ExportHelper.ConvertLineBreaks(ass.Name)),
                Tuple.Create<string, Func<ts_DataActivityStatus, object>>("PrintName", ass => ExportHelper.ConvertLineBreaks(ass.PrintName)),
                Tuple.Create<string, Func<ts_DataActivityStatus, object>>("StatusType", ass => ExportHelper.ConvertLineBreaks(ass.Status.ToString())),
                Tuple.Create<string, Func<ts_DataActivityStatus, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
            };
        }

        /// <summary>
        /// Builds a new metadata description on every call, and hands the cultures array straight
        /// to each ExportHelper localization call.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {   
            // DisplayFormat names the Name column. The file's localized name comes from
            // ts_DataActivityStatus_C rather than from the exported record type
            // ts_DataActivityStatus.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataActivityStatus_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // The identity column is the only one here with no LocalizedNames set.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int,
                    },
                    new CsvColumn
                    {
                        Name = "PrintName",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a => a.PrintName, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a => a.Name, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "StatusType",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a => a.Status, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
