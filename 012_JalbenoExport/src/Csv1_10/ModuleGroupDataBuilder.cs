/*
 * Exports module-group records, held as ts_DataOwnerGroup, as modulegroups.csv and describes that
 * file's columns. InitializeFunctions gives the base CsvDataBuilder a table of column names and
 * extractor functions over one ts_DataOwnerGroup. GetMetaData lists the same names with types and
 * captions localized for the given cultures. The group's Modul value is written twice, once as its
 * number and once as its name, and both columns take their caption from that one property.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    public class ModuleGroupDataBuilder : CsvDataBuilder<ts_DataOwnerGroup>, ICsvMetaDataProvider
    {
        public const string FileName = "modulegroups.csv";
        /// <summary>
        /// OwnerGroupId is published under this name, shared by both methods so the key column is
        /// spelled alike.
        /// </summary>
        public const string IdentityColumnName = "ModuleGroupId";

        protected override Tuple<string, Func<ts_DataOwnerGroup, object>>[] InitializeFunctions()
        {
            // ToString("d") on the Modul enum gives its underlying number and ToString("g") its
            // constant name, so a value named X with number 3 yields "3" in ModuleId and "X" in
            // ModuleName; a value with no named constant prints as the number in both columns.
            var result = new[]
                {
                                            new Tuple<string, Func<ts_DataOwnerGroup, object>>(IdentityColumnName, data => data.OwnerGroupId),
                                            new Tuple<string, Func<ts_DataOwnerGroup, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                                            new Tuple<string, Func<ts_DataOwnerGroup, object>>("ModuleId", data => data.Modul.ToString("d")),
                                            new Tuple<string, Func<ts_DataOwnerGroup, object>>("ModuleName", data => data.Modul.ToString("g")),
                                            new Tuple<string, Func<ts_DataOwnerGroup, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                                            new Tuple<string, Func<ts_DataOwnerGroup, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                                        };
            return result;
        }

        /// <summary>
        /// Returns a new description on each call. ModuleId is declared with an enum data type
        /// built from ts_Module and the requested cultures, while ModuleName is plain String even
        /// though both columns read Modul.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file caption comes from the type ts_DataOwnerGroup_C, while the column captions
            // come from properties of ts_DataOwnerGroup.
            var owner = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataOwnerGroup_C), cultures),
                Columns = new[]
                                                    {
                                                        new CsvColumn
                                                            {
                                                                // Sets no LocalizedNames, like the identity columns
                                                                // of the other builders.
                                                                Name = IdentityColumnName,
                                                                DataType = CsvDataType.Int
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "Name",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Name, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "ModuleId",
                                                                DataType = CsvDataType.CreateEnumDataType<ts_Module>(cultures),
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Modul, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "ModuleName",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataOwnerGroup>(a => a.Modul, cultures),
                                                            },
                                                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                                        ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                                                    },
            };

            return owner;
        }
    }
}
