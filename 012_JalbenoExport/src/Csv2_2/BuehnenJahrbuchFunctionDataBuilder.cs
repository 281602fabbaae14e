/*
 * Exports function rows from ts_DataBuehnenJahrbuchFunction records, each tied to a subdivision
 * through SubdivisionId. InitializeFunctions lists the value readers for FunctionId,
 * SubdivisionId, Name, Sort and LastModifiedOn. GetMetaData declares the same columns and adds a
 * relation from SubdivisionId to the subdivision file. The persons-functions builder also reads
 * FileName and IdentityColumnName as the target of its FunctionId relation, so the chain runs
 * department, subdivision, function, person assignment.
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
    public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The persons-functions builder refers to this constant, so changing it moves that
        /// relation too.
        /// </summary>
        public const string FileName = "bjbfunctions.csv";
        public const string IdentityColumnName = "FunctionId";
        /// <summary>
        /// FunctionId comes first, followed by the foreign key SubdivisionId. The metadata list
        /// below keeps the same order.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(IdentityColumnName, data => data.FunctionId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SubdivisionId", data => data.SubdivisionId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Name", data => data.Name),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Sort", data => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDateTime())                
            };
        }
        /// <summary>
        /// SubdivisionId, Name and Sort take their column names from nameof. Renaming those
        /// properties renames the declared columns but not the literal names used in
        /// InitializeFunctions.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var csvFile = new CsvFile()
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchFunction_C), cultures),
                Columns = [
                    new CsvColumn() {Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchFunction.SubdivisionId),
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(
                                a => a.SubdivisionId, cultures),
                        Relations = [new CsvRelation
                        {
                            // Column is built with nameof(SubdivisionId), which yields the text
                            // SubdivisionId. It matches
                            // BuehnenJahrbuchSubdivisionDataBuilder.IdentityColumnName only while
                            // both keep that spelling.
                            CsvFile = BuehnenJahrbuchSubdivisionDataBuilder.FileName,
                            Column = nameof(ts_DataBuehnenJahrbuchFunction.SubdivisionId)
                        }],
                    },
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchFunction.Name),
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a =>
                                a.Name,
                                cultures)
                    },
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchFunction.Sort),
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a =>
                                a.Sort,
                                cultures)
                    },
                    CreateLastModifiedOnCsvColumn(cultures)
                ]
            };
            return csvFile;
        }
    }
}
