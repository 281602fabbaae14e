/*
 * Exports person-to-function assignments taken from ts_DataContract records, one row per contract
 * passed to the builder. InitializeFunctions renames contract fields into export columns:
 * BJBAufgabeNr becomes FunctionId, BJBSort becomes Sort and BJBGenPos becomes PositionDescription,
 * next to PersonId and LastModifiedOn. GetMetaData declares those columns and links PersonId to
 * persons.csv and FunctionId to the function file. Unlike the other builders, this one declares no
 * identity column constant and no DisplayFormat.
 */
using System;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System.Globalization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using static Jalbeno.Export.Csv.ExportHelper;

namespace Jalbeno.Export.Csv2_2
{
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>, ICsvMetaDataProvider
    {
        public const string FileName = "bjbpersonsfunctions.csv";
        /// <summary>
        /// The first column name comes from nameof(PersonId) while the others are literals. Each
        /// must match the Name given to its column in GetMetaData.
        /// </summary>
        protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataContract, object>>(nameof(ts_DataContract.PersonId), data => data.PersonId),
                Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId", data => data.BJBAufgabeNr),
                Tuple.Create<string, Func<ts_DataContract, object>>("Sort", data => data.BJBSort),
                Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", data => data.BJBGenPos),
                Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDateTime())                
            };
        }
        /// <summary>
        /// The file's localized names are taken from the BJBPersonNr property, rather than from a
        /// type as the other builders do.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var csvFile = new CsvFile()
            {
                Name = FileName,
                LocalizedNames =
                    CreateLocalizedNamesForProperty<ts_DataContract>(c => c.BJBPersonNr, cultures),
                Columns = [
                    new CsvColumn()
                    {
                        // Written as a literal here but as nameof(ts_DataContract.PersonId) in
                        // InitializeFunctions; both give the text PersonId.
                        Name = "PersonId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataContract>(
                                a => a.PersonId, cultures),
                        Relations =
                        [
                            new CsvRelation()
                            {
                                // The persons file is named by a literal rather than a constant,
                                // so it must match the file name that export writes.
                                CsvFile = "persons.csv",
                                Column = "PersonId"
                            }
                        ],
                    },
                    new CsvColumn()
                    {
                        Name = "FunctionId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataContract>(a =>
                                a.BJBAufgabeNr,
                                cultures),
                        Relations =
                        [
                            new CsvRelation()
                            {
                                // Uses the function builder's constants, so the FunctionId values
                                // written here are expected to appear in that file's FunctionId
                                // column.
                                CsvFile = BuehnenJahrbuchFunctionDataBuilder.FileName,
                                Column = BuehnenJahrbuchFunctionDataBuilder.IdentityColumnName
                            }
                        ]
                    },
                    new CsvColumn()
                    {
                        Name = "Sort",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataContract>(a =>
                                a.BJBSort,
                                cultures)
                    },
                    new CsvColumn()
                    {
                        Name = "PositionDescription",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataContract>(a =>
                                a.BJBGenPos,
                                cultures)
                    },
                    CreateLastModifiedOnCsvColumn(cultures)
                ]
            };
            return csvFile;
        }
    }
}
