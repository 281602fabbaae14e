/*
 * Describes subdivision records as one CSV export. InitializeFunctions maps each record to seven
 * column values, and GetMetaData describes the same seven columns in the same order: the file
 * name, display format, localized labels, column types and the link from FormId to the forms file.
 * Adding, removing or renaming a column therefore means editing both lists in step, so that the
 * data and its description keep naming the same columns.
 */
using System;
using System.Globalization;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// Combines the value mapping from the CsvDataBuilder base with the ICsvMetaDataProvider
    /// contract, so one class owns both the rows and their description.
    /// </summary>
    public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Published as the Name of the CsvFile in GetMetaData; the spelling stands as written and
        /// becomes part of the described file name.
        /// </summary>
        public const String FileName = "bjbsubdevisions.csv";
        /// <summary>
        /// Shared by the data mapping and the metadata, so the identity column's name is written in
        /// one place; the metadata types it Int but gives it no localized names.
        /// </summary>
        public const String IdentityColumnName = "SubdivisionId";

        /// <summary>
        /// Returns name and accessor pairs, one per column, where each lambda reads one value from
        /// a single record. The audit columns are converted rather than passed through:
        /// LastModified is formatted by GetInvariantLongDate, and UserModified is reduced to a name
        /// by GetUserName.
        /// </summary>
        protected override Tuple<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>[]
            {
                Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>( IdentityColumnName, (data => data.SubdivisionId)),
                Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>( "FormId", (data => data.FormId)),
                Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>( "Name", (data => data.Name)),
                Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>( "Sort", (data => data.Sort)),
                Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>( "DisplayNumber", (data => data.DisplayNumber)),
                Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>( "LastModifiedOn", (data => data.LastModified.GetInvariantLongDate())),
                Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>( "LastModifiedBy", (data => data.UserModified.GetUserName()))
            };
        }

        /// <summary>
        /// Builds the description for the given cultures, passing the same cultures array to every
        /// localized-name helper so that all labels come out for the same set of languages; an
        /// empty array is passed along as it is.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column. FormId carries a relation to the FormId column
            // of bjbforms.csv, marking its values as references into that file.
            var result = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType( typeof( ts_DataBuehnenJahrbuchSubdivision_C ), cultures),
                Columns = new[]
                    {
                        new CsvColumn {Name = IdentityColumnName, DataType = CsvDataType.Int},
                        new CsvColumn
                            {
                                Name = "FormId",
                                DataType = CsvDataType.Int,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>( a => a.FormId, cultures),
                                Relations = new[]
                                {
                                    new CsvRelation {CsvFile = "bjbforms.csv", Column = "FormId"}
                                }
                            },
                        new CsvColumn {Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>( a => a.Name, cultures)},
                        new CsvColumn {Name = "Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>( a => a.Sort, cultures)},
                        new CsvColumn {Name = "DisplayNumber", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>( a => a.DisplayNumber, cultures)},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                    }
            };
            return result;
        }
    }
}
