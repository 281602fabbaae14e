/*
 * Writes one row of bjbpersonsfunctions.csv per ts_DataContract, linking a person to a function
 * with a sort value and a position text. InitializeFunctions selects the values from the
 * contract's BJB properties. GetMetaData declares matching columns: PersonId points to persons.csv
 * and FunctionId points to bjbfunctions.csv. Both lists use the same names in the same order and
 * must be edited together.
 */
using Jalbeno.Framework.Csv;
using System;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// This class handles the date to row parsing of all bjbpersonsfunctions objects to a file with the name bjbpersonsfunctions. Only the properties that have a complement in the column list are fetched.
    /// For the rows are functions used to parse data, that do not exist on this object itself to the desired target format. 
    /// </summary>
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Unlike the other builders, this class defines no IdentityColumnName, and its metadata
        /// declares no key column of its own.
        /// </summary>
        public const string FileName = @"bjbpersonsfunctions.csv";

        protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
        {
            // FunctionId is read from BJBAufgabeNr, Sort from BJBSort and PositionDescription from
            // BJBGenPos. GetMetaData takes each column's localized captions from these same
            // properties, so changing a source property here means changing it there too.
            return new Tuple<string, Func<ts_DataContract, object>>[]
            {
                Tuple.Create<string, Func<ts_DataContract, object>>(@"PersonId", data => data.PersonId),
                Tuple.Create<string, Func<ts_DataContract, object>>(@"FunctionId", (data => data.BJBAufgabeNr)),
                Tuple.Create<string, Func<ts_DataContract, object>>(@"Sort", data => data.BJBSort),
                Tuple.Create<string, Func<ts_DataContract, object>>(@"PositionDescription", (data => data.BJBGenPos)),
                Tuple.Create<string, Func<ts_DataContract, object>>(@"LastModifiedOn", (data => ExportHelper.GetInvariantLongDate(data.LastModified))),
                Tuple.Create<string, Func<ts_DataContract, object>>(@"LastModifiedBy", (data => ExportHelper.GetUserName(data.UserModified)))
            };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            CsvFile csvFile = new CsvFile();
            csvFile.Name = FileName;
            // The file's caption comes from the BJBPersonNr property rather than from a type, as
            // in the other builders. No DisplayFormat is set, and this file has no Name column.
            csvFile.LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(c => c.BJBPersonNr, cultures);
            // The FunctionId relation uses the literals "bjbfunctions.csv" and "FunctionId", which
            // equal FileName and IdentityColumnName of BuehnenJahrbuchFunctionDataBuilder.
            // Renaming either constant breaks this link without a compile error.
            csvFile.Columns = new CsvColumn[]
            {
                new CsvColumn { Name = @"PersonId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.PersonId, cultures), Relations = new CsvRelation[] { new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" } } },
                new CsvColumn { Name = @"FunctionId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.BJBAufgabeNr, cultures),Relations = new CsvRelation[] { new CsvRelation { CsvFile = "bjbfunctions.csv", Column = "FunctionId" } } },
                new CsvColumn { Name = @"Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.BJBSort, cultures) },
                new CsvColumn { Name = @"PositionDescription", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.BJBGenPos, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            };
            return csvFile;
        }
    }
}
