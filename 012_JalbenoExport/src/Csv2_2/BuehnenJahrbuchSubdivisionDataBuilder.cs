/*
 * Exports subdivision rows from ts_DataBuehnenJahrbuchSubdivision records, the level between
 * departments and functions. InitializeFunctions supplies readers for SubdivisionId, DepartmentId,
 * Name, Sort, DisplayNumber and LastModifiedOn. GetMetaData declares the same six columns with
 * types, localized labels and a relation from DepartmentId to the department file. Its FileName
 * and IdentityColumnName serve as the target of the function builder's SubdivisionId relation.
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
    public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The function builder's relation uses this constant, so it always points at the name
        /// written here.
        /// </summary>
        public const string FileName = "bjbsubdevisions.csv";
        /// <summary>
        /// InitializeFunctions and GetMetaData both use this constant for the first column. The
        /// function file's relation names this column through its own nameof text, so the two
        /// spellings must stay equal.
        /// </summary>
        public const string IdentityColumnName = "SubdivisionId";
        /// <summary>
        /// DepartmentId is not read from the record itself but through its Form, so every exported
        /// record needs Form set. A null Form makes that reader throw a NullReferenceException.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(IdentityColumnName, data => data.SubdivisionId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("DepartmentId", data => data.Form.DepartmentId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Name", data => data.Name),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Sort", data => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("DisplayNumber", data => data.DisplayNumber),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDateTime())                
            };
        }
        /// <summary>
        /// Columns is filled with an array creation expression here instead of a collection
        /// expression. Either way the order is the one listed, which matches InitializeFunctions.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var csvFile = new CsvFile()
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchSubdivision_C), cultures),
                Columns = new[]
                {
                    new CsvColumn()
                    {
                        // The identity column has no localized names and no relations of its own.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int,
                    },
                    new CsvColumn()
                    {
                        Name = "DepartmentId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                                a => a.FormId, cultures),
                        Relations =
                        [
                            new CsvRelation()
                            {
                                // The header labels for DepartmentId come from the FormId
                                // property, while the values come from Form.DepartmentId.
                                CsvFile = BuehnenJahrbuchDepartmentDataBuilder.FileName,
                                Column = BuehnenJahrbuchDepartmentDataBuilder.IdentityColumnName
                            }
                        ],
                    },
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchSubdivision.Name),
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(a =>
                                a.Name,
                                cultures)
                    },
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchSubdivision.Sort),
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(a =>
                                a.Sort,
                                cultures)
                    },
                    new CsvColumn()
                    {
                        Name = nameof(ts_DataBuehnenJahrbuchSubdivision.DisplayNumber),
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(a =>
                                a.DisplayNumber,
                                cultures)
                    },
                    CreateLastModifiedOnCsvColumn(cultures),
                }
            };
            return csvFile;
        }
    }
}
