/*
 * Exports department rows from ts_DataBuehnenJahrbuchDepartment records. InitializeFunctions
 * supplies the column name and value reader for DepartmentId, Name, Sort and LastModifiedOn.
 * GetMetaData declares the same four columns with types and localized labels. The file name and
 * identity column name are public constants because the subdivision builder points its
 * DepartmentId relation at them.
 */
using System;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System.Globalization;
using Jalbeno.DataClasses;
using static Jalbeno.Export.Csv.ExportHelper;

namespace Jalbeno.Export.Csv2_2
{
    public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Renaming this changes the target of the subdivision file's DepartmentId relation as well
        /// as this file's own name.
        /// </summary>
        public const string FileName = "bjbdepartments.csv";
        public const string IdentityColumnName = "DepartmentId";
        /// <summary>
        /// Name is written as stored, without the ConvertLineBreaks step the branch export applies.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(IdentityColumnName, data => data.DepartmentId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Name", data => data.Name),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Sort", data => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDateTime())                
            };
        }
        /// <summary>
        /// Name and Sort take their column names from nameof, so they follow the property names.
        /// They must still equal the literal names used in InitializeFunctions for the metadata to
        /// describe the written columns.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var csvFile = new CsvFile()
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchDepartment_C), cultures),
                Columns =
                [
                    new CsvColumn
                    {
                        // The identity column carries no localized names or relations; other files
                        // refer to it instead.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchDepartment.Name),
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(
                                a => a.Name, cultures),
                    },
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchDepartment.Sort),
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(
                                a => a.Sort, cultures),
                    },
                    CreateLastModifiedOnCsvColumn(cultures),
                ]
            };
            return csvFile;
        }
    }
}
