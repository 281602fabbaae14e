/*
 * Turns BuehnenJahrbuchSubdivision records into rows of bjbsubdevisions.csv and describes that
 * file's columns for its readers. InitializeFunctions pairs each column name with a function that
 * reads or formats the value from one record. GetMetaData builds a CsvFile with the same columns,
 * giving their types, localized labels and a link from FormId to bjbforms.csv. The two methods
 * share only the FileName and IdentityColumnName constants, so any other column added or renamed
 * in one must be changed by hand in the other.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Extension of <see cref="CsvDataBuilder" />
    /// for <see cref="ts_DataBuehnenJahrbuchSubdivision" />.
    /// </summary>
    public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>, ICsvMetaDataProvider
    {
        #region Fields

        /// <summary>
        /// File name of BuehnenJahrbuchSubdivision file.
        /// </summary>
        public const string FileName = "bjbsubdevisions.csv";

        /// <summary>
        /// Key column name, used both as the first export column and as the first metadata column
        /// so the two stay in step; in the metadata it has no localized names and no relations.
        /// </summary>
        public const string IdentityColumnName = "SubdivisionId";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Returns the columns in export order. The ids, Name, Sort and DisplayNumber are returned
        /// as read from the record, while LastModified is passed through
        /// ExportHelper.GetInvariantLongDate instead of being exported as a raw date.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                    IdentityColumnName,
                    data => data.SubdivisionId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                    "FormId",
                    data => data.FormId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                    "Name",
                    data => data.Name),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                    "Sort",
                    data => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                    "DisplayNumber",
                    data => data.DisplayNumber),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified))
            };
        }

        /// <summary>
        /// Get the Metadata for BuehnenJahrbuchSubdivision
        /// </summary>
        /// <param name="cultures">All available cultures</param>
        /// <returns>Metadata as CsvFile</returns>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column as the label for a row; the file's localized
            // names come from the ts_DataBuehnenJahrbuchSubdivision_C type rather than from a
            // property.
            CsvFile metadata = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(
                typeof(ts_DataBuehnenJahrbuchSubdivision_C),
                cultures)
            };

            // Columns are listed in the same order as in InitializeFunctions, and the last one
            // comes from the shared LastModifiedOn helper.
            metadata.Columns = new[]
            {
                    new CsvColumn
                    {
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "FormId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                            a => a.FormId,
                            cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // Declares FormId as a reference to the FormId column of
                                // bjbforms.csv; the target file name is a literal, so it must
                                // match the name under which that file is written.
                                CsvFile = "bjbforms.csv",
                                Column = "FormId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                            a => a.Name,
                            cultures),
                    },
                    new CsvColumn
                    {
                        Name = "Sort",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                            a => a.Sort,
                            cultures),
                    },
                    new CsvColumn
                    {
                        Name = "DisplayNumber",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(
                            a => a.DisplayNumber,
                            cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                };

            return metadata;
        }

        #endregion Methods
    }
}
