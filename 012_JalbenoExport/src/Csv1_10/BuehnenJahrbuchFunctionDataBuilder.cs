/*
 * Turns ts_DataBuehnenJahrbuchFunction records into rows of bjbfunctions.csv and publishes
 * metadata for those columns. InitializeFunctions maps each column name to a selector over a
 * single record. GetMetaData repeats the same column names in the same order, adding data types,
 * localized captions and a link from SubdivisionId to a subdivisions file. The function file is
 * itself a link target, since the persons-functions file points its FunctionId column here, so
 * FileName and the key column name must stay stable.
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
    /// This class handles the date to row parsing of all <see cref="ts_DataBuehnenJahrbuchFunction"/> objects to a file with the name bjbfunctions. 
    /// Only the properties that have a complement in the column list are fetched. For the rows are functions used to parse data, that do not exist on this object itself to the desired target format.
    /// </summary>
    public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>, ICsvMetaDataProvider
    {
        public const string FileName = @"bjbfunctions.csv";
        /// <summary>
        /// Key column name. The persons-functions file links to this file by the literal
        /// "FunctionId", which must match this constant.
        /// </summary>
        public const string IdentityColumnName=@"FunctionId";

        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
        {
            // Most columns read a property straight from the record. SortByGender, LastModifiedOn
            // and LastModifiedBy are the exceptions: they pass through ExportHelper conversions,
            // namely ConvertBoolToString, GetInvariantLongDate and GetUserName.
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(BuehnenJahrbuchFunctionDataBuilder.IdentityColumnName, data => data.FunctionId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(@"SubdivisionId", (data => data.SubdivisionId)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(@"Name", (data => data.Name)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(@"Sort", data => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(@"SortByGender", (data => ExportHelper.ConvertBoolToString(data.SortByGender))),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(@"LastModifiedOn", (data => ExportHelper.GetInvariantLongDate(data.LastModified))),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(@"LastModifiedBy", (data => ExportHelper.GetUserName(data.UserModified)))
            };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            CsvFile csvFile = new CsvFile();
            csvFile.Name = FileName;
            // Points at the Name column below, and has to change if that column is renamed.
            csvFile.DisplayFormat = "Name";
            csvFile.LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchFunction_C), cultures);
            // The SubdivisionId relation names the file as the literal "bjbsubdevisions.csv". The
            // link only resolves if the exported subdivisions file has exactly that name and a
            // SubdivisionId column. SortByGender takes its localized captions from the boolean
            // property itself, not from the converted value.
            csvFile.Columns = new CsvColumn[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                new CsvColumn { Name = @"SubdivisionId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.SubdivisionId, cultures), Relations = new CsvRelation[]{new CsvRelation{CsvFile = "bjbsubdevisions.csv", Column = "SubdivisionId"}} },
                new CsvColumn { Name = @"Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.Name, cultures) },
                new CsvColumn { Name = @"Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.Sort, cultures) },
                new CsvColumn { Name = @"SortByGender", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.SortByGender, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            };
            return csvFile;
        }
    }
}
