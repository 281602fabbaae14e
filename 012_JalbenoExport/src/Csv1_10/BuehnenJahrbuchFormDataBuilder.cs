/*
 * Turns ts_DataBuehnenJahrbuchForm records into rows of bjbforms.csv and describes those columns
 * for consumers of the export. InitializeFunctions pairs each column name with a selector that
 * reads one value from a record. GetMetaData lists the same columns, in the same order, with their
 * data types and localized captions, and links DepartmentId to the departments file. Nothing ties
 * the two lists together, so a column added, renamed or moved in one must be changed in the other
 * as well.
 */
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
    /// This class handles the date to row parsing of all bjbforms objects to a file with the name bjbforms. Only the properties that have a complement in the column list are fetched.
    /// For the rows are functions used to parse data, that do not exist on this object itself to the desired target format. 
    /// </summary>
    public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>, ICsvMetaDataProvider
    {
        public const string FileName = @"bjbforms.csv";
        /// <summary>
        /// Key column of the form file: both the first selector and the first metadata column use
        /// this name.
        /// </summary>
        public const string IdentityColumnName = @"FormId";

        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
        {
            // Entry order sets column order. Sort is filled from OrderIndex, so this column name
            // differs from the property it reads. The modification date and user go through
            // ExportHelper rather than being written as raw values.
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(BuehnenJahrbuchFormDataBuilder.IdentityColumnName, data => data.FormId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(@"DepartmentId", (data => data.DepartmentId)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(@"Name", (data => data.Name)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(@"Sort", data => data.OrderIndex),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(@"DisplayName", (data => data.DisplayName)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(@"LastModifiedOn", (data => ExportHelper.GetInvariantLongDate(data.LastModified))),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(@"LastModifiedBy", (data => ExportHelper.GetUserName(data.UserModified)))
            };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            CsvFile csvFile = new CsvFile();
            csvFile.Name = FileName;
            // Refers to the Name column declared below, so renaming that column means changing
            // this string too.
            csvFile.DisplayFormat = "Name";
            csvFile.LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchForm_C), cultures);
            // Only the key column has no localized names. The DepartmentId relation gives
            // bjbdepartments.csv and DepartmentId as literals that match FileName and
            // IdentityColumnName of BuehnenJahrbuchDepartmentDataBuilder, so renaming those
            // constants does not update this link.
            csvFile.Columns = new CsvColumn[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                new CsvColumn { Name = @"DepartmentId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.DepartmentId, cultures), Relations = new CsvRelation[] { new CsvRelation { CsvFile = "bjbdepartments.csv", Column = "DepartmentId" } } },
                new CsvColumn { Name = @"Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.Name, cultures) },
                new CsvColumn { Name = @"Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.OrderIndex, cultures) },
                new CsvColumn { Name = @"DisplayName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.DisplayName, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            };
            return csvFile;
        }
    }
}
