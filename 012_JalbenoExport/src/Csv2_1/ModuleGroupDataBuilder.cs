/*
 * Exports ts_DataOwnerGroup records as module groups, one CSV row per record, and describes the
 * resulting file. InitializeFunctions lists each column name with the function that reads its
 * value from a record. GetMetaData declares the same columns in the same order, with their types
 * and captions. The Modul value is written twice, once as its number and once as its name, so both
 * the code and a readable label reach the file.
 */
using System;
using System.Globalization;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class ModuleGroupDataBuilder : Core.Export.CsvDataBuilder<ts_DataOwnerGroup>, Csv.ICsvMetaDataProvider
    {
        /// <summary>
        /// Name given to the exported file in GetMetaData.
        /// </summary>
        public const string FileName = "modulegroups.csv";
        /// <summary>
        /// Shared by the first value function and the first metadata column.
        /// </summary>
        public const string IdentityColumnName = "ModuleGroupId";
        
        protected override Tuple<string, Func<ts_DataOwnerGroup, object>>[] InitializeFunctions()
        {
            // ModuleId and ModuleName both come from Modul. The int cast gives its numeric value.
            // ToString("g") gives the enum member's name, or the number itself when the value has
            // no defined name.
            return new Tuple<string, Func<ts_DataOwnerGroup, object>>[]
                {
                    new Tuple<string, Func<ts_DataOwnerGroup, object>>(IdentityColumnName, data => data.OwnerGroupId),
                    new Tuple<string, Func<ts_DataOwnerGroup, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataOwnerGroup, object>>("ModuleId", data => (int)data.Modul),
                    new Tuple<string, Func<ts_DataOwnerGroup, object>>("ModuleName",data => data.Modul.ToString("g")),
                    new Tuple<string, Func<ts_DataOwnerGroup, object>>("LastModifiedOn",data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                };
        }

        #region ICsvMetaDataProvider Members

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file caption comes from the ts_DataOwnerGroup_C type. ModuleId gets no captions
            // of its own and takes its data type from ts_Module for the given cultures, while
            // ModuleName is a plain string whose captions come from the Modul property.
            var result = new CsvFile
                {
                    Name = FileName,
                    DisplayFormat = @"Name",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataOwnerGroup_C), cultures),
                    Columns = new[]
                        {
                            new CsvColumn
                                {
                                    // The identity column carries no LocalizedNames.
                                    Name = IdentityColumnName,
                                    DataType = CsvDataType.Int,
                                },
                            new CsvColumn
                                {
                                    Name = "Name", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Name, cultures),
                                },
                            new CsvColumn
                                {
                                    Name = "ModuleId", 
                                    DataType = CsvDataType.CreateEnumDataType<ts_Module>(cultures),
                                },
                            new CsvColumn
                                {
                                    Name = "ModuleName", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Modul, cultures),
                                },
                            Csv.ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        }
                };
            return result;
        }

        #endregion
    }
}
