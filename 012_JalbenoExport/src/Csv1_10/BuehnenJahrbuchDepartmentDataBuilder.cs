using Jalbeno.Framework.Csv;
using System;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using System.Globalization;
using System.Linq.Expressions;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// This class handles the date to row parsing of all <see cref="ts_DataBuehnenJahrbuchDepartment"/> objects to a file with the name bjbdepartments.csv. 
    /// Only the properties that have a complement in the column list are fetched. For the rows are functions used to parse data, that do not exist on this object itself to the desired target format.
    /// </summary>
    public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Other files point at this file by the literal string "bjbdepartments.csv" in their
        /// relations, so renaming it means changing those strings too.
        /// </summary>
        public const string FileName = @"bjbdepartments.csv";
        /// <summary>
        /// The form file's DepartmentId column relates to this column by name, so this value and
        /// that relation must stay equal.
        /// </summary>
        public const string IdentityColumnName = @"DepartmentId";

        /// <summary>
        /// Each pair is a column header and the way one department yields that cell. Only headers
        /// that also appear in the GetMetaData column list get filled, so names must match exactly.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(BuehnenJahrbuchDepartmentDataBuilder.IdentityColumnName, data => data.DepartmentId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(@"Name", (data => data.Name)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(@"Sort", data => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(@"LastModifiedOn", (data => ExportHelper.GetInvariantLongDate(data.LastModified))),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(@"LastModifiedBy", (data => ExportHelper.GetUserName(data.UserModified)))
            };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            CsvFile csvFile = new CsvFile();
            csvFile.Name = FileName;
            // Names the Name column defined below; renaming that column means changing this too.
            csvFile.DisplayFormat= "Name";
            csvFile.LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchDepartment_C), cultures);
            // The identity column gets no localized names, unlike the others. The last two columns
            // come from shared helpers, so every file describes the modified date and user the
            // same way.
            csvFile.Columns = new CsvColumn[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                new CsvColumn { Name = @"Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(a => a.Name, cultures) },
                new CsvColumn { Name = @"Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(a => a.Sort, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            };
            return csvFile;
        }
    }
}
