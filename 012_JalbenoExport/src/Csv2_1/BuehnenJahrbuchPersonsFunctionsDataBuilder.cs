/*
 * Describes the export that links persons to functions, with one CSV row per ts_DataContract and
 * the columns PersonId, FunctionId, Sort, PositionDescription and LastModifiedOn.
 * InitializeFunctions reads the function id, sort value and position text from the BJB-prefixed
 * contract fields. GetMetaData lists the same columns in the same order, with relations to the
 * persons file and to the function file. Unlike the other builders here, it declares no identity
 * column and no DisplayFormat. Each row joins a person to a function through its two id columns.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder
         : CsvDataBuilder<ts_DataContract>, ICsvMetaDataProvider
    {

        public const string FileName = "bjbpersonsfunctions.csv";

        /// <summary>
        /// FunctionId is read from BJBAufgabeNr, Sort from BJBSort and PositionDescription from
        /// BJBGenPos. These values are written without conversion, and only the timestamp goes
        /// through GetInvariantLongDate.
        /// </summary>
        protected override Tuple<string, System.Func<ts_DataContract, object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataContract, object>>[]
            {

                Tuple.Create<string, Func<ts_DataContract, object>>(
                    "PersonId"
                    , data=>data.PersonId
                ),
                Tuple.Create<string, Func<ts_DataContract, object>>(
                    "FunctionId"
                    , data=>data.BJBAufgabeNr
                ),
                Tuple.Create<string, Func<ts_DataContract, object>>(
                    "Sort"
                    , data=>data.BJBSort
                ),
                Tuple.Create<string, Func<ts_DataContract, object>>(
                    "PositionDescription"
                    , data=>data.BJBGenPos
                ),
                Tuple.Create<string, Func<ts_DataContract, object>>(
                    "LastModifiedOn"
                    , data =>ExportHelper.GetInvariantLongDate(data.LastModified)
                )
            };
        }

        public Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's captions are those of the contract's BJBPersonNr property, rather than of
            // a _C type as in the other builders.
            CsvFile csvFile = new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(
                        c => c.BJBPersonNr,
                        cultures
                )
            };

            // The FunctionId column's captions are taken from BJBAufgabeNr, the same field its
            // getter reads. Its relation uses BuehnenJahrbuchFunctionDataBuilder's constants.
            csvFile.Columns = new[]
            {
                new CsvColumn
                {
                    // PersonId points at the literal file name persons.csv and column PersonId
                    // rather than at builder constants. If that file or column is renamed, these
                    // strings must be changed here by hand.
                    Name =  "PersonId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(
                        a => a.PersonId,
                        cultures
                    ),
                    Relations = new[]
                    {
                        new CsvRelation
                        { CsvFile="persons.csv", Column= "PersonId" }
                    }
                },
                new CsvColumn
                {
                    Name = "FunctionId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(
                        a => a.BJBAufgabeNr,
                        cultures
                    ),
                    Relations = new[]
                    {
                        new CsvRelation
                        { CsvFile=BuehnenJahrbuchFunctionDataBuilder.FileName, Column= BuehnenJahrbuchFunctionDataBuilder.IdentityColumnName }
                    }
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(
                        a => a.BJBSort,
                        cultures
                    )
                },
                new CsvColumn
                {
                    Name = "PositionDescription",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(
                        a => a.BJBGenPos,
                        cultures
                    )
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };
            return csvFile;
        }
    }
}
