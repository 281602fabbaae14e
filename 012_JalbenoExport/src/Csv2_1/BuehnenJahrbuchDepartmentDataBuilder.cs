/*
 * Describes the department export, with one CSV row per ts_DataBuehnenJahrbuchDepartment and the
 * columns DepartmentId, Name, Sort and LastModifiedOn. InitializeFunctions maps each column name
 * to a getter on the record. GetMetaData lists the same columns in the same order, with types,
 * localized captions and a display format. FileName and IdentityColumnName are public because the
 * subdivision builder's metadata uses them for its DepartmentId relation, so renaming either one
 * changes that link too.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class BuehnenJahrbuchDepartmentDataBuilder
         : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>, ICsvMetaDataProvider
    {
        public const string FileName = "bjbdepartments.csv";
        public const string IdentityColumnName = "DepartmentId";

        /// <summary>
        /// Name and Sort are returned as read from the record, without the line-break conversion
        /// used for branch names. Only LastModifiedOn is formatted, through GetInvariantLongDate.
        /// </summary>
        protected override Tuple<string, System.Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                     IdentityColumnName
                    , data=>data.DepartmentId
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                     "Name"
                    , data=>data.Name
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                     "Sort"
                    , data=>data.Sort
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                     "LastModifiedOn"
                    , data =>ExportHelper.GetInvariantLongDate(data.LastModified)
                )
            };
        }

        public Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column. The file captions are taken from the
            // ts_DataBuehnenJahrbuchDepartment_C type rather than from the record type.
            CsvFile csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchDepartment_C), cultures)
            };

            // Only the identity column has no LocalizedNames. The LastModifiedOn column comes
            // ready-made from ExportHelper with the same cultures.
            csvFile.Columns = new[]
            {
                new CsvColumn
                {
                    Name = IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(
                        a => a.Name,
                        cultures
                    )
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(
                        a => a.Sort,
                        cultures
                    )
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };
            return csvFile;
        }
    }
}
