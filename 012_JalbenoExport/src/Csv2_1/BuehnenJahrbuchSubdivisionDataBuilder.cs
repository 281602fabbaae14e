/*
 * Describes the subdivision export, with one CSV row per ts_DataBuehnenJahrbuchSubdivision and the
 * columns SubdivisionId, DepartmentId, Name, Sort, DisplayNumber and LastModifiedOn.
 * InitializeFunctions supplies a getter for each column. GetMetaData lists the same six columns in
 * the same order, with types, captions and a relation from DepartmentId to the department file.
 * The function builder's SubdivisionId relation uses this class's FileName and IdentityColumnName,
 * so this file sits between functions and departments in the chain of references.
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
    public class BuehnenJahrbuchSubdivisionDataBuilder
         : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The file name is spelled bjbsubdevisions.csv. The function builder's relation reads this
        /// constant, so the two always agree on it.
        /// </summary>
        public const string FileName = "bjbsubdevisions.csv";
        public const string IdentityColumnName = "SubdivisionId";

        /// <summary>
        /// DepartmentId is the only value read through a nested object, data.Form.DepartmentId, so
        /// a record whose Form is null makes that getter throw a NullReferenceException. The other
        /// columns come straight off the record, and LastModified is formatted by
        /// GetInvariantLongDate.
        /// </summary>
        protected override Tuple<string, System.Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                     IdentityColumnName
                    , data=>data.SubdivisionId
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                     "DepartmentId"
                    , data=>data.Form.DepartmentId
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                     "Name"
                    , data=>data.Name
                ),

                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                     "Sort"
                    , data=>data.Sort
                ),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                     "DisplayNumber"
                    , data=>data.DisplayNumber
                ),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                     "LastModifiedOn"
                    , data =>ExportHelper.GetInvariantLongDate(data.LastModified)
                ),
            };
        }

        public Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat points at Name, and the file captions come from
            // ts_DataBuehnenJahrbuchSubdivision_C.
            CsvFile csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchSubdivision_C), cultures)
            };

            // The DepartmentId captions are taken from the FormId property, while its value comes
            // from Form.DepartmentId. Its relation targets the department builder's FileName and
            // IdentityColumnName. DisplayNumber is declared as String, alongside Name, and the
            // remaining id and sort columns are Int.
            csvFile.Columns = new[]
            {
                new CsvColumn
                {
                    Name = IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = "DepartmentId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                        a => a.FormId,
                        cultures
                    ),
                    Relations = new[]
                    {
                        new CsvRelation
                        { CsvFile=BuehnenJahrbuchDepartmentDataBuilder.FileName, Column= BuehnenJahrbuchDepartmentDataBuilder.IdentityColumnName }
                    }
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                        a => a.Name,
                        cultures
                    )
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                        a => a.Sort,
                        cultures
                    )
                },
                new CsvColumn
                {
                    Name = "DisplayNumber",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                        a => a.DisplayNumber,
                        cultures
                    )
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };
            // Each call builds a new CsvFile from the cultures given.
            return csvFile;
        }
    }
}
