/*
 * Describes the branch export over ts_DataMainGenre records in two matching parts.
 * InitializeFunctions pairs each column name with a function that reads that column's value from
 * one record. GetMetaData describes the same file for readers: its name, the column shown as a
 * record's label, localized names and each column's data type. Both lists must use the same column
 * names, which is why the identity name is a shared constant used in both.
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
    public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>, ICsvMetaDataProvider
    {
        public const string FileName = "branches.csv";
        public const string IdentityColumnName = "BranchId";

        protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
        {
            // Name is passed through ConvertLineBreaks before it is written. LastModified is
            // written as the string from GetInvariantLongDateTime rather than as the raw DateTime.
            return new[]
            {
                new Tuple<string, Func<ts_DataMainGenre, object>>(IdentityColumnName, data => data.MainGenreId),
                new Tuple<string, Func<ts_DataMainGenre, object>>("Name", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDateTime())
            };
        }
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var csvFile = new CsvFile()
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = CreateLocalizedNamesForType(typeof(ts_DataMainGenre_C), cultures),
                Columns =
                [
                    new CsvColumn
                    {
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn()
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataMainGenre>(a => a.Name, cultures),
                    },
                    CreateLastModifiedOnCsvColumn(cultures),
                ]                
            };
            return csvFile;
        }
    }
}
