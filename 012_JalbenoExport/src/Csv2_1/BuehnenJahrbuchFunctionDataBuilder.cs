/*
 * Describes the function export, with one CSV row per ts_DataBuehnenJahrbuchFunction and the
 * columns FunctionId, SubdivisionId, Name, Sort, SortByGender and LastModifiedOn.
 * InitializeFunctions gives the getter for each column. GetMetaData repeats the same six columns
 * in the same order, with types, captions and a relation from SubdivisionId to the subdivision
 * file. FunctionId is the key that the persons-functions builder points its FunctionId column at,
 * through FileName and IdentityColumnName. Together the builders form a chain of references from
 * person assignments to functions, subdivisions and departments.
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
    public class BuehnenJahrbuchFunctionDataBuilder
         : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>, ICsvMetaDataProvider
    {
        public const string FileName = "bjbfunctions.csv";
        public const string IdentityColumnName = "FunctionId";

        protected override Tuple<string, System.Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
        {
            // SortByGender is the only column converted through ExportHelper.ConvertBoolToString.
            // The ids, Name and Sort are returned unchanged, and LastModified is formatted with
            // GetInvariantLongDate.
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                    IdentityColumnName
                    , data=>data.FunctionId
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                    "SubdivisionId"
                    , data=>data.SubdivisionId
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                    "Name"
                    , data=>data.Name
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                    "Sort"
                    , data=>data.Sort
                ),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                    "SortByGender"
                    , data=>ExportHelper.ConvertBoolToString(data.SortByGender)
                ),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                    "LastModifiedOn"
                    , data =>ExportHelper.GetInvariantLongDate(data.LastModified)
                )
            };
        }

        public Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat refers to the Name column. File captions come from the
            // ts_DataBuehnenJahrbuchFunction_C type.
            CsvFile csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchFunction_C), cultures)
            };

            // SubdivisionId carries a relation to BuehnenJahrbuchSubdivisionDataBuilder.FileName
            // and its identity column. Both are taken from that builder's constants, so the two
            // sides use the same file and column names. Each column's captions come from the
            // property its getter reads.
            csvFile.Columns = new[]
            {
                new CsvColumn
                {
                    // The key column is declared as Int and, as in the other builders, has no
                    // localized captions.
                    Name =  IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = "SubdivisionId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(
                        a => a.SubdivisionId,
                        cultures
                    ),
                    Relations = new[]
                    {
                        new CsvRelation
                        { CsvFile=BuehnenJahrbuchSubdivisionDataBuilder.FileName, Column= BuehnenJahrbuchSubdivisionDataBuilder.IdentityColumnName }
                    }
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(
                        a => a.Name,
                        cultures
                    )
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(
                        a => a.Sort,
                        cultures
                    )
                },
                new CsvColumn
                {
                    Name = "SortByGender",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(
                        a => a.SortByGender,
                        cultures
                    )
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };
            // The returned object is built fresh on each call, with the cultures passed in applied
            // to every caption set.
            return csvFile;
        }
    }
}
